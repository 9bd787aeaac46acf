/*
 * Pooled unit for Network that wraps one Buffer, assigned after construction. Reset empties the
 * buffer but keeps its capacity, while dispose releases it.
 */
using System;


public class Packet
{
    //------------------------------------------------------------
    // Variables
    //------------------------------------------------------------
    public Buffer		m_pBuffer = null;



    //------------------------------------------------------------
    // Public Functions
    //------------------------------------------------------------
    public Packet()
    {
    }

    public void dispose()
    {
        if(this.m_pBuffer != null)
        {
            this.m_pBuffer.dispose();
            this.m_pBuffer = null;
        }
    }

    public void Reset()
    {
        if(this.m_pBuffer != null)
        {
            this.m_pBuffer.Reset();
        }
    }

    /// <summary>
    /// Replaces this buffer's contents with p's used bytes. If p is empty or larger than this
    /// buffer's capacity, Buffer.CopyFrom refuses the copy, and the buffer is left empty by the
    /// SetSize(0) before it.
    /// </summary>
    public void CopyFrom(Packet p)
    {
        this.m_pBuffer.SetSize(0);
        this.m_pBuffer.CopyFrom(p.m_pBuffer.GetData(),p.m_pBuffer.GetSize());
    }
}

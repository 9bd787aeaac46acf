/*
 * Holds one Buffer for pooled reuse: Reset keeps it, dispose releases it, and CopyFrom overwrites
 * it with a packet's bytes.
 */
using UnityEngine;

public class Msg  
{
	public Buffer m_pBuffer;

	public Msg ()
	{
	}

	public void dispose ()
	{
		if(m_pBuffer != null)
		{
			m_pBuffer.dispose();
			m_pBuffer = null;
		}
	}

	public void Reset ()
	{
		if(m_pBuffer != null)
		{
			m_pBuffer.Reset();
		}
	}

	public void CopyFrom(Packet p)
	{
		m_pBuffer.SetSize(0);	
		m_pBuffer.CopyFrom(p.m_pBuffer.GetData(), p.m_pBuffer.GetSize());
	}	
}

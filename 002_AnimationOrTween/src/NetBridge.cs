/*
 * Concrete Network that turns its abstract connect, close and receive events into calls to
 * delegates set by the owner. If a delegate is unset, the event is only logged.
 */
using System.Net.Sockets;

public class NetBridge : Network
{
	//------------------------------------------------------------
	// Define
	//------------------------------------------------------------
	public delegate void CallbackConnect(bool IsConnect);
	public delegate void CallbackRecv(byte bGroup, byte bMsg, PacketReader pReader);
	public delegate void CallbackClose();



	//------------------------------------------------------------
	// Variables
	//------------------------------------------------------------
	public CallbackConnect  m_pCallbackConnect = null;
	public CallbackRecv     m_pCallbackRecv = null;
	public CallbackClose    m_pCallbackClose = null;

    PacketWriter m_pWriter = new PacketWriter(4000);
    /// <summary>
    /// The same reader is handed to every receive callback, pointed at each new message in turn.
    /// </summary>
    PacketReader m_pReader = new PacketReader();

	public NetBridge(NetProperty Prop)
		: base(Prop)
	{
	}

    /// <summary>
    /// Disposes the base first, then releases the writer and reader.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
        if(this.m_pWriter != null)
        {
            this.m_pWriter.dispose();
            this.m_pWriter = null;
        }
        if(this.m_pReader != null)
        {
            this.m_pReader.dispose();
            this.m_pReader = null;
        }
    }

    protected override void OnReset()
    {
        this.m_pWriter.Reset();
        this.m_pReader.Reset();
    }

    protected override void OnConnect(bool IsConnected)
	{
		if(null == this.m_pCallbackConnect)
		{
			UnityEngine.Debug.Log("NetBridge.OnRecv() - if(null == m_pCallbackConnect)");
			return;
		}

		this.m_pCallbackConnect(IsConnected);
	}

	protected override void OnClose()
	{
		if(null == this.m_pCallbackClose)
		{
			UnityEngine.Debug.Log("NetBridge.OnRecv() - if(null == m_pCallbackClose)");
			return;
		}

		this.m_pCallbackClose();
	}

	/// <summary>
	/// pMsg holds the message payload and iSize is its length without the 4-byte header. The reader
	/// is loaded before the null check, so it holds the latest message even when no callback is
	/// set.
	/// </summary>
	protected override void OnRecv(byte bGroup, byte bMsg, byte[] pMsg, int iSize) 
	{
        UnityEngine.Debug.Log("OnRecv() group=" + bGroup + ",bMsg=" + bMsg + ", iSize=" + iSize);
        this.m_pReader.SetPacketData(pMsg, iSize);

		if(null == this.m_pCallbackRecv)
		{
			UnityEngine.Debug.Log("NetBridge.OnRecv() - if(null == m_pCallbackRecv)");
			return;
		}

		this.m_pCallbackRecv(bGroup, bMsg, m_pReader);
	}
}

/// <summary>
/// Sizes for Network's packet pools: how many packets the send pool and the receive pool each hold,
/// and how many bytes each packet's buffer gets. Network keeps its own copy through the copy
/// constructor, and SendPush refuses a payload whose size plus 4 exceeds the send buffer size.
/// </summary>
public class NetProperty
{
	//------------------------------------------------------------
	// Variables
	//------------------------------------------------------------
	public int m_iSendPacketPoolSize = 20;
	public int m_iSendPacketBufferSize = 128;
	public int m_iRecvPacketPoolSize = 20;
	public int m_iRecvPacketBufferSize = 128;    



	//------------------------------------------------------------
	// Functions
	//------------------------------------------------------------
	public NetProperty() {}
	public NetProperty(NetProperty pProp)
	{
		this.m_iSendPacketPoolSize = pProp.m_iSendPacketPoolSize;
		this.m_iSendPacketBufferSize = pProp.m_iSendPacketBufferSize;
		this.m_iRecvPacketPoolSize = pProp.m_iRecvPacketPoolSize;
		this.m_iRecvPacketBufferSize = pProp.m_iRecvPacketBufferSize;
	}
    public void dispose() 
    {
        // nothing...;
    }
}

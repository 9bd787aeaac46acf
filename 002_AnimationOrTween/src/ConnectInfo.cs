/// <summary>
/// Address and port of one connect request, handed between threads through Network's queues.
/// </summary>
public class ConnectInfo
{
    //------------------------------------------------------------
    // Variables
    //------------------------------------------------------------
    public string	m_IP = string.Empty;
    public int		m_iPort = 0;
}

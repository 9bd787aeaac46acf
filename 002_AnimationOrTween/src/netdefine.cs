/// <summary>
/// Shared network constants; both invalid markers equal uint.MaxValue.
/// </summary>
public class netdefine
{
	public const uint	INVALID_SERIAL	= 0xffffffff;
	public const uint	INVALID_VALUE	= 0xffffffff;
	
	public const int	MAX_PROTOCOL_SIZE			= 4000;
	public const int	MAX_RECV_BUFFERING_SIZE		= 4000;
}

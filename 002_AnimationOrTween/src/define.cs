/// <summary>
/// Holds shared enums and constants for camps, result codes, games, languages and eVs values, and
/// reads the ranking server address from environment variables. GetAgainstCamp maps BLACK to WHITE
/// and WHITE to BLACK; any other value, including NUM_OF_CAMP, gives NUM_OF_CAMP.
/// </summary>
public class define
{
	public enum eCamp
	{
		BLACK = 0,
		WHITE,
		NUM_OF_CAMP
	}
	
	public enum eResultMsg
	{
		FAIL = 0,
		SUCCESS,
	}
	
	public enum eGameKey
	{
		OMOK = 0,
		OTHELLO,
		NUM_OF_GAMEKEY,
	}
	
	public enum eLang
	{
		KOREAN = 0,
		ENGLISH,
	}
	
	public enum eVs
	{
		VS_1 = 0,
		VS_2,
		VS_3,
		NUM_OF_VS,
	}
	
	public const int	CONNECT_TIMEOUT = 5000;
	/// <summary>
	/// The ranking server's address, read from OMOK_RANK_IP and OMOK_RANK_PORT at each use.
	/// </summary>
	public static string IP { get { string s = System.Environment.GetEnvironmentVariable("OMOK_RANK_IP"); return string.IsNullOrEmpty(s) ? "192.168.0.48" : s; } }
	/// <summary>
	/// Falls back to 8889 when OMOK_RANK_PORT is unset or empty; a non-numeric value makes
	/// int.Parse throw a FormatException.
	/// </summary>
	public static int	PORT { get { string s = System.Environment.GetEnvironmentVariable("OMOK_RANK_PORT"); return string.IsNullOrEmpty(s) ? 8889 : int.Parse(s); } }
	
	public const int MAX_ACCOUNT_LEN = 12;
	public const int MAX_PASSWORD_LEN = 12;
	
	public const int MAX_SEND_RANK_LIST			= 17;
	
	public const int LAYER_UI			= 8;
	public const int LAYER_UnVisible	= 13;
	
	public static define.eCamp GetAgainstCamp(define.eCamp ec)
	{
		switch(ec)
		{
		case define.eCamp.BLACK: return define.eCamp.WHITE;
		case define.eCamp.WHITE: return define.eCamp.BLACK;
		}
		return define.eCamp.NUM_OF_CAMP;
	}
}

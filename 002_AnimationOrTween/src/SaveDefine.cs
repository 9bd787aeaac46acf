/// <summary>
/// Save-slot ids from 0; NUM_OF_SAVEID counts them and marks unset.
/// </summary>
public class savedefine
{
	public enum eSaveID : int
	{
		USER = 0,
		TEXT,
		OTHERGAME,
		NUM_OF_SAVEID,
	}
}

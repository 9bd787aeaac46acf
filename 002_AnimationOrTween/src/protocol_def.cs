public class protocol_def
{
	/// <summary>
	/// Message groups. NUM_OF_GROUPMSG must stay last, because its value is the number of groups,
	/// here 3.
	/// </summary>
	public enum eGroup
	{
		DEV_MSG = 0,
		GAME_MSG = 1,
		CV_MSG = 2,

		NUM_OF_GROUPMSG
	}
}

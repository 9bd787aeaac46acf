/// <summary>
/// eventdefine numbers event IDs; Event holds one, starting at and reset to NUM_OF_EVENTID.
/// </summary>
public class eventdefine
{
    public enum eEventID
    {
        EVENT_GAME_EXIT = 0,
        EVENT_FORCE_GAME_ESCAP,
        NUM_OF_EVENTID,
    }
}

class Event
{
    public eventdefine.eEventID m_e = eventdefine.eEventID.NUM_OF_EVENTID;

    public Event()
    {
    }

    public void Reset()
    {
        m_e = eventdefine.eEventID.NUM_OF_EVENTID;
    }
};

/// <summary>
/// Empty base class shared by the message types in the definition files.
/// </summary>
public class Protocol
{
	
}

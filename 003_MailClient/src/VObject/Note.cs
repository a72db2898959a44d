namespace MailClient.VObject;

/// <summary>A vNote (VNOTE).</summary>
public class Note : Component
{
	public Note()
		: base("VNOTE")
	{
	}
}

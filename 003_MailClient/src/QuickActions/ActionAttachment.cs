namespace MailClient.QuickActions;

/// <summary>A file that a quick action attaches to the messages it composes.</summary>
public class ActionAttachment
{
	public ActionAttachment(string name, byte[] data)
	{
		Name = name;
		Data = data;
	}

	public string Name { get; }

	public byte[] Data { get; }
}

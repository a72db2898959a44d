namespace MailClient.UI.Controls.Chat;

/// <summary>
/// A client shared in a chat: its name and the address its page is shown from.
/// </summary>
public class ChatClient
{
	public ChatClient(string name, string url)
	{
		Name = name;
		Url = url;
	}

	public string Name { get; }

	public string Url { get; }
}

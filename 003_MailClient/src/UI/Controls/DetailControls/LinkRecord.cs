namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// A line of a text balloon whose text is a link (clicking it opens the address).
/// </summary>
public class LinkRecord : TextRecord
{
	public LinkRecord(string key, string text, Uri link) : base(key, text)
	{
		Link = link;
	}

	public Uri Link { get; }
}

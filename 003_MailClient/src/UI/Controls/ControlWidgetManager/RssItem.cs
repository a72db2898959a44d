namespace MailClient.UI.Controls.ControlWidgetManager;

/// <summary>
/// An item (article) of an RSS or Atom feed.
/// </summary>
public class RssItem
{
	public string Title { get; set; } = string.Empty;

	public Uri? Link { get; set; }

	/// <summary>
	/// The description (HTML) of the item.
	/// </summary>
	public string Description { get; set; } = string.Empty;

	/// <summary>
	/// When the item was published; DateTime.MinValue when the feed does not tell.
	/// </summary>
	public DateTime PubDate { get; set; } = DateTime.MinValue;
}

namespace MailClient.UI.Controls.Emoticons;

/// <summary>
/// An item was picked in the emoticon picker: the text to insert (an emoji, or the URL of a gif
/// or sticker) and the HTML that shows it.
/// </summary>
public class ItemSelectedEventArgs : EventArgs
{
	public ItemSelectedEventArgs(ItemKind kind, string itemText, string itemHtml)
	{
		Kind = kind;
		ItemText = itemText;
		ItemHtml = itemHtml;
	}

	public ItemKind Kind { get; }

	public string ItemText { get; }

	public string ItemHtml { get; }
}

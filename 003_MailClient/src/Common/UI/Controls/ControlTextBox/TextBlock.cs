namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// A piece of the content of a rich text box (plain text, an address, a link...).
/// </summary>
public class TextBlock
{
	/// <summary>
	/// The text the block shows.
	/// </summary>
	public string Text { get; set; } = string.Empty;

	/// <summary>
	/// A copy of the block for another text box.
	/// </summary>
	public virtual TextBlock Copy()
	{
		return (TextBlock)MemberwiseClone();
	}
}

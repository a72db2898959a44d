namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// A piece of the content of a rich text box (plain text, an address, a link...).
/// </summary>
public class TextBlock
{
	/// <summary>
	/// A copy of the block for another text box.
	/// </summary>
	public virtual TextBlock Copy()
	{
		return (TextBlock)MemberwiseClone();
	}
}

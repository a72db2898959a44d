using MailClient.UI.Controls.TextBox;

namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// The text of a text box has changed, in the way Type says.
/// </summary>
public class TextChangedEventArgs : EventArgs
{
	public TextChangedEventArgs(TextChangeType type)
	{
		Type = type;
	}

	public TextChangeType Type { get; }
}

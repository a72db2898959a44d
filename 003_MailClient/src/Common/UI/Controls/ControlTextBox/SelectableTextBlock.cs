namespace MailClient.Common.UI.Controls.ControlTextBox;

/// <summary>
/// A text block that is selected and edited as a whole (an address or a link).
/// </summary>
public class SelectableTextBlock : TextBlock
{
}

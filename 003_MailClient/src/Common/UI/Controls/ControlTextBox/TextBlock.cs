namespace MailClient.Common.UI.Controls.ControlTextBox;

public class TextBlock
{
}

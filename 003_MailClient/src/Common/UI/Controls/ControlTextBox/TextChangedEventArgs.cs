namespace MailClient.Common.UI.Controls.ControlTextBox;

public class TextChangedEventArgs : EventArgs
{
}

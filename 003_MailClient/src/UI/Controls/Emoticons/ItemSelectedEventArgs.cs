namespace MailClient.UI.Controls.Emoticons;

public class ItemSelectedEventArgs : EventArgs
{
}

namespace MailClient.UI.Controls;

public class EmoticonSelectedEventArgs : EventArgs
{
}

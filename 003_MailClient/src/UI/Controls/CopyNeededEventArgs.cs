namespace MailClient.UI.Controls;

public class CopyNeededEventArgs : EventArgs
{
}

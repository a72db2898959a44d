namespace MailClient.Common.UI;

public class LoadStartEventArgs : EventArgs
{
}

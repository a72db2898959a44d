namespace MailClient.Common.UI;

public class LoadEndEventArgs : EventArgs
{
}

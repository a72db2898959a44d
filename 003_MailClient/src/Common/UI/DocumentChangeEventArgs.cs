namespace MailClient.Common.UI;

public class DocumentChangeEventArgs : EventArgs
{
}

namespace MailClient.Common.UI;

public class ResourceLoadEventArgs : EventArgs
{
}

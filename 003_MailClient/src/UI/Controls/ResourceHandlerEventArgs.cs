namespace MailClient.UI.Controls;

public class ResourceHandlerEventArgs : EventArgs
{
}

namespace MailClient.Storage.Application;

public class ViewProviderEventArgs : EventArgs
{
}

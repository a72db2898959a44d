namespace MailClient.Storage.Application.Event;

public class DataGridAddingNewItemEventArgs : EventArgs
{
}

namespace MailClient.Storage.Application.Event;

public class DataGridNeedItemToAddEventArgs : EventArgs
{
}

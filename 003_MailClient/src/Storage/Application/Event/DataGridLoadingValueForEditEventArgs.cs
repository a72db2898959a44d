namespace MailClient.Storage.Application.Event;

public class DataGridLoadingValueForEditEventArgs : EventArgs
{
}

namespace MailClient.Storage.Application.IM;

public class IMHistoryDeletedEventArgs : EventArgs
{
}

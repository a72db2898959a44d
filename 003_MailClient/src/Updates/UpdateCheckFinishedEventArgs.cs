namespace MailClient.Updates;

public class UpdateCheckFinishedEventArgs : EventArgs
{
}

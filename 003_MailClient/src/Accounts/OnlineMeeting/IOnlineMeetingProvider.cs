namespace MailClient.Accounts.OnlineMeeting;

public interface IOnlineMeetingProvider
{
}

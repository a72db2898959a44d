namespace MailClient.Accounts.OnlineMeeting;

public interface IOnlineMeetingAccountConfiguration
{
}

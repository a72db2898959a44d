namespace MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;

public interface IOnlineMeetingManager
{
}

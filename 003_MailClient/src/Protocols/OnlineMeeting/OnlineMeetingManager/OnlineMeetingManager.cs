namespace MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;

public enum OnlineMeetingManager
{
	LogOnlineMeetingsSettingsKey,
}

namespace MailClient.IM;

/// <summary>Names an online status in the user's language.</summary>
public interface IOnlineStatusLocalizer
{
	string GetLocalizedOnlineStatus(OnlineStatus status);
}

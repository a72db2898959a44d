using MailClient.IM;

namespace MailClient;

/// <summary>A chat presence: the status with the text the user set for it.</summary>
public class ExtendedOnlineStatus
{
	public ExtendedOnlineStatus(OnlineStatus status, string? statusText)
	{
		Status = status;
		StatusText = statusText;
	}

	public OnlineStatus Status { get; }

	public string? StatusText { get; }

	/// <summary>Whether the user snoozed the presence (notifications paused).</summary>
	public bool Snoozed => Status == OnlineStatus.Snooze;
}

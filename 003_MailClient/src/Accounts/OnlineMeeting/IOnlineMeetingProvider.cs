using MailClient.Schedule.OnlineMeeting;

namespace MailClient.Accounts.OnlineMeeting;

/// <summary>An account that can add an online meeting to an event.</summary>
public interface IOnlineMeetingProvider
{
	IAccountConfiguration Configuration { get; }

	/// <summary>Whether the account can schedule meetings at all.</summary>
	bool SupportsOnlineMeeting { get; }

	/// <summary>Whether the user turned online meetings on for the account.</summary>
	bool OnlineMeetingEnabled { get; }

	/// <summary>What the meetings of the account offer.</summary>
	OnlineMeetingProperties OnlineMeetingProperties { get; }

	/// <summary>The name of the service (Microsoft Teams, ...).</summary>
	string OnlineMeetingProviderName { get; }

	/// <summary>The name of the service with the user's name, to tell several accounts of one service apart.</summary>
	string OnlineMeetingProviderNameWithUsername { get; }

	/// <summary>Makes a meeting that starts now.</summary>
	Task<InstantMeetingResult> ScheduleInstantMeetingAsync(CancellationToken cancellationToken);
}

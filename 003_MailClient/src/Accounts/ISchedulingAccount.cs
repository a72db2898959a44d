using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>An account whose server schedules meetings (sends and answers invitations itself).</summary>
public interface ISchedulingAccount : IAccount
{
	/// <summary>The user's name as organizer.</summary>
	string? UserDisplayName { get; }

	/// <summary>The address the user acts for others with (null when the user acts as himself).</summary>
	Uri? SentByAddress { get; }

	bool SupportsCounterProposal { get; }

	/// <summary>Whether a change can apply to one occurrence and all following ones.</summary>
	bool SupportsThisAndFutureChange { get; }

	MailClient.Schedule.Event.UnsupportedFields UnsupportedEventFields { get; }

	/// <summary>The availabilities (free, busy...) that the server keeps for an event; null or empty: all of them.</summary>
	IEnumerable<MailClient.Schedule.ScheduleTransparency>? SupportedTransparency { get; }

	MailClient.Schedule.Task.UnsupportedFields UnsupportedTaskFields { get; }

	/// <summary>The address (a mailto: URI) the user is known by in the item's calendar.</summary>
	Uri? GetPrimaryUserAddress(StoredItem item);

	/// <summary>The address (a mailto: URI) the user is known by in the folder's calendar.</summary>
	Uri? GetPrimaryUserAddress(Folder folder);

	/// <summary>The ways the account lets the user answer an invitation (reply, no reply, comment).</summary>
	MailClient.Schedule.Itip.ItipProcessor.ItipResponseOptions SupportedResponseOptions { get; }
}

using MailClient.Schedule.OnlineMeeting;

namespace MailClient.Accounts.OnlineMeeting;

/// <summary>The configuration of an account that can schedule online meetings.</summary>
public interface IOnlineMeetingAccountConfiguration : IAccountConfiguration
{
	/// <summary>The meeting properties chosen last, offered for the next meeting.</summary>
	OnlineMeetingProperties LastUsedMeetingProperties { get; set; }
}

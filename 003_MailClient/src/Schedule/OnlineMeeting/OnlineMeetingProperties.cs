namespace MailClient.Schedule.OnlineMeeting;

/// <summary>What an online meeting provider supports, and what a meeting is asked to have.</summary>
[Flags]
public enum OnlineMeetingProperties
{
	None = 0,
	CreatorIsModerator = 1,
	Recording = 2,
	LobbyMode = 4,
	SetPassword = 8,
	UseServerPassword = 16,
	InviteOnlineMeetingAccount = 32,
	InstantMeetingCreation = 64,
	RecordingEnabled = Recording,
	AnyoneCanJoin = LobbyMode,
	RequiresCustomPassword = SetPassword,
	RequiresServerPassword = UseServerPassword,
	InviteHost = InviteOnlineMeetingAccount
}

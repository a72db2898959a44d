namespace MailClient.Common.UI;

/// <summary>
/// The actions a chat account allows on a message (a set of flags).
/// </summary>
[Flags]
public enum ChatMessageActionType
{
	None = 0,
	AddReaction = 1 << 0,
	Delete = 1 << 1,
	Edit = 1 << 2,
	React = 1 << 3,
	Remind = 1 << 4,
	RemindMe = 1 << 5,
	Save = 1 << 6,
	ShowArchivedMessage = 1 << 7,
}

namespace MailClient.Common.UI;

public enum ChatMessageActionType
{
	AddReaction,
	Delete,
	Edit,
	None,
	React,
	Remind,
	RemindMe,
	Save,
	ShowArchivedMessage,
}

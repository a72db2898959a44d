namespace MailClient.UI;

public enum NotesSwipeAction
{
	Delete,
	Forward,
}

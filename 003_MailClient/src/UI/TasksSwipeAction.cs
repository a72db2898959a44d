/*
 * Names the two actions a swipe on a task can perform.
 */
namespace MailClient.UI;

public enum TasksSwipeAction
{
	Delete,
	MarkAsCompleted,
}

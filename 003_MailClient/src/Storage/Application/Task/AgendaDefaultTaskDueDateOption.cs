/*
 * Five named choices for a task's default due date, from none to two days.
 */
namespace MailClient.Storage.Application.Task;

public enum AgendaDefaultTaskDueDateOption
{
	None,
	Someday,
	Today,
	Tomorrow,
	TwoDays,
}

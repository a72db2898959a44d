/*
 * Declares five named values, numbered 0 to 4 in order.
 */
namespace MailClient.Accounts;

public enum CompletionStatus
{
	Cancelled,
	Complete,
	Failed,
	Failure,
	Success,
}

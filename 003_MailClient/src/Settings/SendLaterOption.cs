/*
 * Send-later choices; Settings stores one by name, defaulting to None.
 */
namespace MailClient.Settings;

public enum SendLaterOption
{
	Cancel,
	Exact,
	ExactTime,
	Immediately,
	Minute1,
	Minute10,
	Minute2,
	Minute3,
	Minute5,
	None,
}

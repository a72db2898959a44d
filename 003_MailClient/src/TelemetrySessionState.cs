/*
 * Six states, numbered 0 to 5 in the order declared.
 */
namespace MailClient;

public enum TelemetrySessionState
{
	Disabled,
	EnabledWithoutEmailContent,
	InProgress,
	NoSession,
	NoUsersConsent,
	NotSet,
}

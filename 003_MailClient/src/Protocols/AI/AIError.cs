/*
 * Six reasons the AI service gives for refusing a request.
 */
namespace MailClient.Protocols.AI;

public enum AIError
{
	AuthenticationFailed,
	MailClientServiceDemo,
	QuotaExceeded,
	SubscriptionMissing,
	SubscriptionOutOfCredits,
	TrialOutOfCredits,
}

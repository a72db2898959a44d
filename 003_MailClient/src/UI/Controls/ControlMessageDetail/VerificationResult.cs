/*
 * Two outcomes: Failed is 0 and so the default value, Success is 1.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public enum VerificationResult
{
	Failed,
	Success,
}

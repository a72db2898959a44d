/*
 * Outcomes of a user verification: canceled, failed, not available, or verified.
 */
namespace MailClient.Security;

public enum UserVerificationResult
{
	Canceled,
	Failure,
	NotAvailable,
	Verified,
}

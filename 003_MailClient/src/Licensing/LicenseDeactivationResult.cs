/*
 * Lists the outcomes a licence deactivation can report, including Success.
 */
namespace MailClient.Licensing;

public enum LicenseDeactivationResult
{
	ActivationNotFound,
	InternalError,
	MissingRequiredFields,
	Success,
}

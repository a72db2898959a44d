/*
 * Lists the outcomes a licence activation can report, including Success.
 */
namespace MailClient.Licensing;

public enum LicenseActivationResult
{
	Banned,
	InternalError,
	InvalidActivationKey,
	MaxUsersReached,
	MissingRequiredFields,
	Success,
}

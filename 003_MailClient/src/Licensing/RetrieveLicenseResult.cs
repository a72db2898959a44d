/*
 * Lists the outcomes of retrieving a licence, including LicenseNotFound.
 */
namespace MailClient.Licensing;

public enum RetrieveLicenseResult
{
	InternalError,
	LicenseNotFound,
	Success,
}

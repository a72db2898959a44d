/*
 * Exception for invalid licences, with message and optional inner exception.
 */
namespace MailClient.Licensing;

public class InvalidLicenseException : Exception
{
	public InvalidLicenseException(string message, Exception? innerException)
		: base(message, innerException)
	{
	}
}

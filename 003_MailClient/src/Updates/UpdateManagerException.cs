/*
 * An update manager error that keeps the exception that caused it.
 */
namespace MailClient.Updates;

public class UpdateManagerException : Exception
{
	public UpdateManagerException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}

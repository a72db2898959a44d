/*
 * The error an importer raises about its source, optionally wrapping the exception behind it.
 */
namespace MailClient.Import;

public class ImportException : Exception
{
	public ImportException(string message)
		: base(message)
	{
	}

	public ImportException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}

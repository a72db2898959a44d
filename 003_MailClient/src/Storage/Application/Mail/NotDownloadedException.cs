namespace MailClient.Storage.Application.Mail;

/// <summary>The content of the item is not (or no longer) in the local store: it has to be downloaded first.</summary>
public class NotDownloadedException : Exception
{
	public NotDownloadedException()
		: base("The content has not been downloaded.")
	{
	}

	/// <summary>The content could not be read from the store for the reason given.</summary>
	public NotDownloadedException(Exception innerException)
		: base("The content has not been downloaded.", innerException)
	{
	}
}

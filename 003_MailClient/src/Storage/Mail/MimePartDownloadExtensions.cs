using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.Storage.Mail;

/// <summary>Whether the content of a part of a stored message is here.</summary>
public static class MimePartDownloadExtensions
{
	/// <summary>
	/// FullyDownloaded when the part's content can be read from the store; HeaderDownloaded when only its headers
	/// are here (reading the content reports it as not downloaded).
	/// </summary>
	public static MailDownloadState GetDownloadState(this IMimePart part)
	{
		try
		{
			using (part.ContentStream)
			{
			}
			return MailDownloadState.FullyDownloaded;
		}
		catch (NotDownloadedException)
		{
			return MailDownloadState.HeaderDownloaded;
		}
	}
}

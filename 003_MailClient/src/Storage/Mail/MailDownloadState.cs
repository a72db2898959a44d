/*
 * Download states of a stored mail; part checks yield FullyDownloaded or HeaderDownloaded.
 */
namespace MailClient.Storage.Mail;

public enum MailDownloadState
{
	Downloaded,
	Full,
	FullyDownloaded,
	HaveMetadata,
	HeaderDownloaded,
}

using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails in a download state.
/// </summary>
public class DownloadStateQuery : FieldQuery<MailDownloadState>
{
	public DownloadStateQuery(MailDownloadState state)
		: base("DownloadState", state)
	{
	}
}

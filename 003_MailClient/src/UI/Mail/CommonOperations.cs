using MailClient.Mail;

namespace MailClient.UI.Mail;

public class CommonOperations
{
	/// <summary>
	/// How a reply or forward of the message treats its external content: whether the user is
	/// asked first, and whether it is shown without asking (as the user last chose).
	/// </summary>
	public static (bool showDialog, bool displayContent) ComposeShowUnsafeContent(IMail originalMail)
	{
		bool ask = Program.Settings.AskComposeBeforeDownloadingExternalContent;
		return (ask, !ask && Program.Settings.ComposeDownloadExternalContent);
	}
}

using MailClient.UI.Forms;

namespace MailClient.Import;

/// <summary>
/// Takes over the accounts of Microsoft Outlook. Its profiles (in the Windows registry) and data
/// files (.pst) cannot be read on this system, so no account is found; the wizard then tells the
/// user that no Outlook data was found.
/// </summary>
public class OutlookImporter : AccountImporter
{
	private readonly PstMessageBoxService messageBoxService;

	public OutlookImporter(PstMessageBoxService messageBoxService)
	{
		this.messageBoxService = messageBoxService;
	}

	public override IEnumerable<IImportAccount> Accounts => Enumerable.Empty<IImportAccount>();
}

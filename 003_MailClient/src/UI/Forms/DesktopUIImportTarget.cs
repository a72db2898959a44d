using MailClient.Import;

namespace MailClient.UI.Forms;

/// <summary>
/// The target of an import started from the desktop UI: the folder or account that receives the
/// items, as the importers see it.
/// </summary>
public class DesktopUIImportTarget
{
	public DesktopUIImportTarget(IImportTarget target)
	{
		Target = target;
	}

	/// <summary>The folder or account the items go to.</summary>
	public IImportTarget Target { get; }

	/// <summary>True when the items go to a local folder (not to a server account).</summary>
	public bool IsLocalFolders => Target is ImportTargetFolder folderTarget && folderTarget.Folder?.Account is MailClient.Accounts.Mail.MailAccount { CanReceive: false };
}

using MailClient.Import;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms;

/// <summary>
/// The target of an import started from the desktop UI: the folder or account that receives the
/// items, as the importers see it.
/// </summary>
public class DesktopUIImportTarget : IImportTarget
{
	public DesktopUIImportTarget(IImportTarget target)
	{
		Target = target;
	}

	/// <summary>The folder or account the items go to.</summary>
	public IImportTarget Target { get; }

	/// <summary>True when the items go to a local folder (not to a server account).</summary>
	public bool IsLocalFolders => Target is ImportTargetFolder folderTarget && folderTarget.Folder?.Account is MailClient.Accounts.Mail.MailAccount { CanReceive: false };

	public Folder GetTargetFolder(FolderType type, params string[] sourcePath) => Target.GetTargetFolder(type, sourcePath);

	public Folder GetTargetFolder(SpecialFolderType specialFolderType) => Target.GetTargetFolder(specialFolderType);

	public ImportQueue GetImportQueue(FolderType type, params string[] sourcePath) => Target.GetImportQueue(type, sourcePath);

	public ImportQueue GetImportQueue(SpecialFolderType specialFolderType) => Target.GetImportQueue(specialFolderType);
}

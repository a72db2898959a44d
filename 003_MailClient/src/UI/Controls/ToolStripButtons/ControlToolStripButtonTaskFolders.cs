using MailClient.Storage.Application;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The button that shows (and lets the user change) the folder among the task lists an item is stored in.
/// </summary>
public class ControlToolStripButtonTaskFolders : ControlToolStripButtonFolders
{
	protected override FolderType FolderType => FolderType.Task;
}

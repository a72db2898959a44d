using MailClient.Storage.Application;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The button that shows (and lets the user change) the folder among the calendars an item is stored in.
/// </summary>
public class ControlToolStripButtonEventFolders : ControlToolStripButtonFolders
{
	protected override FolderType FolderType => FolderType.Event;
}

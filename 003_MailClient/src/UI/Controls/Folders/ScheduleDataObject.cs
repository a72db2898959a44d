using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The folder trees' access to the schedule clipboard format of UI.DataObjects.ScheduleDataObject.
/// </summary>
public static class ScheduleDataObject
{
	/// <summary>
	/// Pastes events and tasks from the clipboard into the folder.
	/// </summary>
	public static void PasteFromClipboard(Folder folder)
	{
		MailClient.UI.DataObjects.ScheduleDataObject.PasteFromClipboard(folder);
	}
}

using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// A folder of a folder tree was selected, checked or unchecked. A handler may clear
/// FocusAfterSelect to keep the focus where it is.
/// </summary>
public class FolderChangeEventArgs : EventArgs
{
	public FolderChangeEventArgs(Folder? folder, bool @checked = false, bool selectByMouse = false, bool focusAfterSelect = true)
	{
		Folder = folder;
		Checked = @checked;
		SelectByMouse = selectByMouse;
		FocusAfterSelect = focusAfterSelect;
	}

	public Folder? Folder { get; }

	/// <summary>
	/// The check state of the folder (for check changes).
	/// </summary>
	public bool Checked { get; }

	/// <summary>
	/// True when the user picked the folder with the mouse.
	/// </summary>
	public bool SelectByMouse { get; }

	/// <summary>
	/// True when the items view should take the focus after the folder is selected.
	/// </summary>
	public bool FocusAfterSelect { get; set; }
}

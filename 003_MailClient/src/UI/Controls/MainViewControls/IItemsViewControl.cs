using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// A view of the main window that lists the items of a folder (or of a search).
/// </summary>
public interface IItemsViewControl
{
	event EventHandler SelectedItemsChanged;

	event EventHandler<ViewProviderEventArgs> FolderChanged;

	/// <summary>
	/// Shows the items of the provider (the tag tells which of the view's lists gets them).
	/// </summary>
	void SetFolder(IViewProvider provider, object? tag = null);

	/// <summary>
	/// The folder new items are created in (null when the shown folder cannot hold them).
	/// </summary>
	void SetFolderNew(Folder? folderNew);

	/// <summary>
	/// The folder whose column layout the view uses.
	/// </summary>
	void SetFolderColumns(Folder? folderColumns);

	/// <summary>
	/// Waits until the items of the last SetFolder are shown.
	/// </summary>
	void WaitForSetFolderAsync();

	/// <summary>
	/// The selected folder was clicked again.
	/// </summary>
	void SelectedFolderClicked(Folder folder);

	/// <summary>
	/// Shows the results of a search.
	/// </summary>
	void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns);

	void ResetSearch();

	bool IsAnyItemSelected();

	bool CanPrintAll();

	bool CanPaste(IDataObject? clipboardObject);

	/// <summary>
	/// Whether the selected items include flagged and unflagged ones.
	/// </summary>
	void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged);
}

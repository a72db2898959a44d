using System.Windows.Forms;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Query;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.Note;

namespace MailClient.UI.Forms;

/// <summary>
/// The notes view of the main window: the list of notes beside the detail of the selected note.
/// </summary>
public class ControlMainViewNote : UserControl, IMainViewControl, IItemsViewControl
{
	private readonly ControlNoteDetail noteDetail;
	private IViewProvider? cachedProvider;
	private bool searchActive;

	public ControlMainViewNote()
	{
		var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
		noteDetail = new ControlNoteDetail { Dock = DockStyle.Fill };
		NoteList = new ControlNoteList { Dock = DockStyle.Fill, BoundNoteDetail = noteDetail };
		split.Panel1.Controls.Add(NoteList);
		split.Panel2.Controls.Add(noteDetail);
		Controls.Add(split);
		NoteList.SelectedNoteChanged += (sender, e) =>
		{
			SelectedItemsChanged?.Invoke(this, e);
			// The main window enables its Save button by the selection.
			EventOccurred?.Invoke(this, new MainViewControlEventArgs("SelectedItemsChanged"));
		};
	}

	/// <summary>The list of notes (its bound detail shows the selected note).</summary>
	public ControlNoteList NoteList { get; }

	/// <summary>The folder new notes are created in, or null.</summary>
	public Folder? FolderNew { get; private set; }

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	public IViewProvider? ViewProvider => NoteList.Provider;

	public bool ShowSearchBox => true;

	/// <summary>The notes view shows no sub-view of its folder.</summary>
	public QueryCondition? SubViewQuery => null;

	public void RefreshData()
	{
		NoteList.ReloadNotes();
	}

	public void RefreshView()
	{
		NoteList.Refresh();
	}

	/// <summary>The list of notes has no groups.</summary>
	public void RefreshGroups()
	{
	}

	public void Activated()
	{
	}

	/// <summary>The edited note is saved when the view is left.</summary>
	public async void Deactivated()
	{
		if (noteDetail.AnythingChanged)
			await noteDetail.SaveNoteAsync(null, null, false);
	}

	public CommandArgs QueryCommandState(FormMainCommand command)
	{
		switch (command)
		{
			case FormMainCommand.Save:
				return new CommandArgs { Enabled = noteDetail.Note != null };
			case FormMainCommand.Delete:
				return new CommandArgs { Enabled = IsAnyItemSelected() };
			default:
				return CommandArgs.Default;
		}
	}

	/// <summary>
	/// Performs the note commands of the main window: Save (the text of the note shown) and
	/// Delete (the selected note; Shift deletes permanently).
	/// </summary>
	public async void PerformCommand(FormMainCommand command, object value = null)
	{
		switch (command)
		{
			case FormMainCommand.Save:
				await noteDetail.SaveNoteAsync(null, null, false);
				break;
			case FormMainCommand.Delete:
				var note = NoteList.SelectedNote;
				if (note == null)
					break;
				UIUtils.DeleteItemsWithUndo(new[] { note }, ModifierKeys == Keys.Shift, false, ParentForm);
				break;
		}
	}

	/// <summary>The list follows its folders' changes itself; nothing is batched.</summary>
	public void BeginUpdate()
	{
	}

	public void EndUpdate()
	{
	}

	/// <summary>The notes view draws no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	/// <summary>The notes are read whole from their folders; no view modifier applies.</summary>
	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
	}

	#endregion

	#region IItemsViewControl

	public event EventHandler? SelectedItemsChanged;

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	public void SetFolder(IViewProvider? provider, object? tag = null)
	{
		cachedProvider = provider;
		NoteList.SetFolder(provider);
		FolderChanged?.Invoke(this, new ViewProviderEventArgs { ViewProvider = provider });
	}

	public void SetFolderNew(Folder? folderNew)
	{
		FolderNew = folderNew;
	}

	/// <summary>The list of notes has no columns.</summary>
	public void SetFolderColumns(Folder? folderColumns)
	{
	}

	/// <summary>The list reads its notes when the folder is set.</summary>
	public void WaitForSetFolderAsync()
	{
	}

	public void SelectedFolderClicked(Folder folder)
	{
		NoteList.SelectFirst();
	}

	public void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns)
	{
		searchActive = true;
		NoteList.SetFolder(provider);
		FolderChanged?.Invoke(this, new ViewProviderEventArgs { ViewProvider = provider });
	}

	public void ResetSearch()
	{
		if (!searchActive)
			return;
		searchActive = false;
		SetFolder(cachedProvider);
	}

	public bool IsAnyItemSelected() => NoteList.SelectedNote != null;

	public bool CanPrintAll() => false;

	/// <summary>Notes are not pasted into the list.</summary>
	public bool CanPaste(IDataObject? clipboardObject) => false;

	/// <summary>Notes carry no flag.</summary>
	public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
	}

	#endregion
}

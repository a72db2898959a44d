using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.UI;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.Tasks;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// The tasks view of the main window: the task list filling the view.
/// </summary>
public class ControlMainViewTask : UserControl, IMainViewControl, IItemsViewControl
{
	private readonly controlTasks controlTaskList;
	private IViewProvider? cachedProvider;
	private Folder? cachedFolderNew;
	private Folder? cachedFolderColumns;
	private bool searchActive;

	public ControlMainViewTask()
	{
		controlTaskList = new controlTasks { Dock = DockStyle.Fill };
		Controls.Add(controlTaskList);
		controlTaskList.SelectedItemsChanged += (sender, e) => SelectedItemsChanged?.Invoke(this, e);
		controlTaskList.FolderChanged += (sender, e) => FolderChanged?.Invoke(this, e);
	}

	/// <summary>The grid of the task list.</summary>
	public ControlDataGrid.ControlDataGrid DataGrid => controlTaskList.DataGrid;

	/// <summary>
	/// Performs the task commands of the main window on the selected tasks: MarkAsCompleted,
	/// Delete, Open, Print, PrintAll, SelectAll, SaveAs, MoveToFolder and CopyToFolder (with the
	/// target folder), and SetView with "Detail List" (one line a task) or "List" (several lines a
	/// task).
	/// </summary>
	public void PerformCommand(FormMainCommand command, object value = null)
	{
		switch (command)
		{
			case FormMainCommand.MarkAsCompleted:
				controlTaskList.MarkAsCompleted();
				break;
			case FormMainCommand.Delete:
				// Shift deletes permanently.
				controlTaskList.Delete(ModifierKeys == Keys.Shift, false, false);
				break;
			case FormMainCommand.Open:
				controlTaskList.Open(false);
				break;
			case FormMainCommand.Print:
				controlTaskList.Print(false, false);
				break;
			case FormMainCommand.PrintAll:
				controlTaskList.PrintAll(false);
				break;
			case FormMainCommand.SelectAll:
				controlTaskList.DataGrid.SelectAll();
				break;
			case FormMainCommand.SaveAs:
				controlTaskList.SaveAs(false);
				break;
			case FormMainCommand.MoveToFolder when value is Folder target:
				controlTaskList.MoveToFolder(target, false);
				break;
			case FormMainCommand.CopyToFolder when value is Folder target:
				controlTaskList.CopyToFolder(target, false);
				break;
			case FormMainCommand.SetView when value is string viewName && (viewName == "Detail List" || viewName == "List"):
				controlTaskList.DataGrid.MultiLine = viewName == "List";
				// The main window checks the button of the layout shown.
				EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", viewName));
				break;
		}
	}

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	public IViewProvider? ViewProvider => cachedProvider;

	public bool ShowSearchBox => true;

	/// <summary>The task list shows no sub-view of its folder.</summary>
	public QueryCondition? SubViewQuery => null;

	/// <summary>The tasks are read anew from the folder shown.</summary>
	public void RefreshData()
	{
		var folder = controlTaskList.Folder;
		controlTaskList.Folder = null;
		controlTaskList.Folder = folder;
	}

	public void RefreshView()
	{
		controlTaskList.BehaviourHandler?.ReloadSettings();
		controlTaskList.DataGrid.Invalidate();
	}

	/// <summary>After midnight the date groups (today, tomorrow, overdue) are drawn anew.</summary>
	public void RefreshGroups()
	{
		controlTaskList.DataGrid.Invalidate();
	}

	public void Activated()
	{
		EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", controlTaskList.DataGrid.MultiLine ? "List" : "Detail List"));
	}

	public void Deactivated()
	{
	}

	public CommandArgs QueryCommandState(FormMainCommand command)
	{
		bool anySelected = IsAnyItemSelected();
		switch (command)
		{
			case FormMainCommand.SetView:
			case FormMainCommand.SelectAll:
				return new CommandArgs { Enabled = true };
			case FormMainCommand.MarkAsCompleted:
			case FormMainCommand.Delete:
			case FormMainCommand.Open:
			case FormMainCommand.SaveAs:
			case FormMainCommand.MoveToFolder:
			case FormMainCommand.CopyToFolder:
				return new CommandArgs { Enabled = anySelected };
			case FormMainCommand.Print:
				return new CommandArgs { Enabled = controlTaskList.CanPrint };
			case FormMainCommand.PrintAll:
				return new CommandArgs { Enabled = CanPrintAll() };
			default:
				return CommandArgs.Default;
		}
	}

	/// <summary>The list follows its folders' changes itself; nothing is batched.</summary>
	public void BeginUpdate()
	{
	}

	public void EndUpdate()
	{
	}

	/// <summary>The task list draws no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
		controlTaskList.ViewModifiers = viewModifiers;
	}

	#endregion

	#region IItemsViewControl

	public event EventHandler? SelectedItemsChanged;

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	public void SetFolder(IViewProvider? provider, object? tag = null)
	{
		cachedProvider = provider;
		controlTaskList.Folder = MainViewControlExtensions.ListFolderOf(provider, cachedFolderNew);
	}

	public void SetFolderNew(Folder? folderNew)
	{
		cachedFolderNew = folderNew;
		controlTaskList.FolderNew = folderNew;
	}

	public void SetFolderColumns(Folder? folderColumns)
	{
		cachedFolderColumns = folderColumns;
		controlTaskList.FolderColumns = folderColumns;
	}

	/// <summary>The list reads its tasks when the folder is set.</summary>
	public void WaitForSetFolderAsync()
	{
	}

	public void SelectedFolderClicked(Folder folder)
	{
		controlTaskList.DataGrid.SelectFirst();
	}

	public void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns)
	{
		searchActive = true;
		controlTaskList.FolderNew = folderNew;
		controlTaskList.FolderColumns = folderColumns;
		controlTaskList.Folder = MainViewControlExtensions.ListFolderOf(provider, folderNew);
	}

	public void ResetSearch()
	{
		if (!searchActive)
			return;
		searchActive = false;
		SetFolderNew(cachedFolderNew);
		SetFolderColumns(cachedFolderColumns);
		SetFolder(cachedProvider);
	}

	public bool IsAnyItemSelected() => controlTaskList.IsAnyItemSelected;

	public bool CanPrintAll() => controlTaskList.CanPrintAll;

	/// <summary>Tasks are not pasted into the list.</summary>
	public bool CanPaste(IDataObject? clipboardObject) => false;

	/// <summary>Tasks carry no flag.</summary>
	public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
	}

	#endregion
}

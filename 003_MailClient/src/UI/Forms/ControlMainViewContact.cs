using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Controls.MainViewControls;

namespace MailClient.UI.Forms;

/// <summary>
/// The contacts view of the main window: the contact list filling the view.
/// </summary>
public class ControlMainViewContact : UserControl, IMainViewControl, IItemsViewControl
{
	private readonly ControlContacts controlContacts;
	private IViewProvider? cachedProvider;
	private Folder? cachedFolderNew;
	private Folder? cachedFolderColumns;
	private bool searchActive;

	public ControlMainViewContact()
	{
		controlContacts = new ControlContacts { Dock = DockStyle.Fill };
		Controls.Add(controlContacts);
		controlContacts.SelectedItemsChanged += (sender, e) =>
		{
			SelectedItemsChanged?.Invoke(this, e);
			// The side bar of the main window shows the focused contact.
			EventOccurred?.Invoke(this, new MainViewControlEventArgs("ContactChange", controlContacts.CurrentItem));
		};
		controlContacts.FolderChanged += (sender, e) => FolderChanged?.Invoke(this, e);
	}

	/// <summary>The grid of the contact list.</summary>
	public ControlDataGrid DataGrid => controlContacts.DataGrid;

	/// <summary>The name the main window's buttons know the layout of the list by.</summary>
	public string CurrentViewName => controlContacts.ViewType switch
	{
		ControlContacts.ContactViewType.PhoneList => "Phone List",
		ControlContacts.ContactViewType.ByCompany => "By Company",
		ControlContacts.ContactViewType.ByLocation => "By Location",
		ControlContacts.ContactViewType.Custom => "Custom",
		_ => "People",
	};

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	public IViewProvider? ViewProvider => cachedProvider;

	public bool ShowSearchBox => true;

	/// <summary>The contact list shows no sub-view of its folder.</summary>
	public QueryCondition? SubViewQuery => null;

	/// <summary>The contacts are read anew from the folder shown.</summary>
	public void RefreshData()
	{
		var folder = controlContacts.Folder;
		controlContacts.Folder = null;
		controlContacts.Folder = folder;
	}

	public void RefreshView()
	{
		controlContacts.BehaviourHandler?.ReloadSettings();
		controlContacts.DataGrid.Invalidate();
	}

	public void RefreshGroups()
	{
		controlContacts.DataGrid.Invalidate();
	}

	public void Activated()
	{
		EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", CurrentViewName));
		EventOccurred?.Invoke(this, new MainViewControlEventArgs("ContactChange", controlContacts.CurrentItem));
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
			case FormMainCommand.Delete:
			case FormMainCommand.Open:
			case FormMainCommand.SaveAs:
			case FormMainCommand.MoveToFolder:
			case FormMainCommand.CopyToFolder:
				return new CommandArgs { Enabled = anySelected };
			case FormMainCommand.Print:
				return new CommandArgs { Enabled = controlContacts.CanPrint };
			case FormMainCommand.PrintAll:
				return new CommandArgs { Enabled = CanPrintAll() };
			default:
				return CommandArgs.Default;
		}
	}

	/// <summary>
	/// Performs the contact commands of the main window on the selected contacts: Delete, Open,
	/// Print, PrintAll, SelectAll, SaveAs, MoveToFolder and CopyToFolder (with the target folder),
	/// and SetView with the name of a layout ("People", "Phone List", "By Company", "By Location",
	/// "Custom").
	/// </summary>
	public void PerformCommand(FormMainCommand command, object value = null)
	{
		switch (command)
		{
			case FormMainCommand.Delete:
				// Shift deletes permanently.
				controlContacts.Delete(ModifierKeys == Keys.Shift, false, false);
				break;
			case FormMainCommand.Open:
				controlContacts.Open(false);
				break;
			case FormMainCommand.Print:
				controlContacts.Print(false, false);
				break;
			case FormMainCommand.PrintAll:
				controlContacts.PrintAll(false);
				break;
			case FormMainCommand.SelectAll:
				controlContacts.DataGrid.SelectAll();
				break;
			case FormMainCommand.SaveAs:
				controlContacts.SaveAs(false);
				break;
			case FormMainCommand.MoveToFolder when value is Folder target:
				controlContacts.MoveToFolder(target, false);
				break;
			case FormMainCommand.CopyToFolder when value is Folder target:
				controlContacts.CopyToFolder(target, false);
				break;
			case FormMainCommand.SetView when value is string viewName:
				ControlContacts.ContactViewType? viewType = viewName switch
				{
					"People" => ControlContacts.ContactViewType.People,
					"Phone List" => ControlContacts.ContactViewType.PhoneList,
					"By Company" => ControlContacts.ContactViewType.ByCompany,
					"By Location" => ControlContacts.ContactViewType.ByLocation,
					"Custom" => ControlContacts.ContactViewType.Custom,
					_ => null,
				};
				if (viewType == null)
					break;
				controlContacts.ViewType = viewType.Value;
				// The main window checks the button of the layout shown.
				EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", viewName));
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

	/// <summary>The contact list draws no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
		controlContacts.ViewModifiers = viewModifiers;
	}

	#endregion

	#region IItemsViewControl

	public event EventHandler? SelectedItemsChanged;

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	public void SetFolder(IViewProvider? provider, object? tag = null)
	{
		cachedProvider = provider;
		controlContacts.Folder = MainViewControlExtensions.ListFolderOf(provider, cachedFolderNew);
	}

	public void SetFolderNew(Folder? folderNew)
	{
		cachedFolderNew = folderNew;
		controlContacts.FolderNew = folderNew;
	}

	public void SetFolderColumns(Folder? folderColumns)
	{
		cachedFolderColumns = folderColumns;
		controlContacts.FolderColumns = folderColumns;
	}

	/// <summary>The list reads its contacts when the folder is set.</summary>
	public void WaitForSetFolderAsync()
	{
	}

	public void SelectedFolderClicked(Folder folder)
	{
		controlContacts.DataGrid.SelectFirst();
	}

	public void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns)
	{
		searchActive = true;
		controlContacts.FolderNew = folderNew;
		controlContacts.FolderColumns = folderColumns;
		controlContacts.Folder = MainViewControlExtensions.ListFolderOf(provider, folderNew);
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

	public bool IsAnyItemSelected() => controlContacts.IsAnyItemSelected;

	public bool CanPrintAll() => controlContacts.CanPrintAll;

	/// <summary>Contacts are not pasted into the list.</summary>
	public bool CanPaste(IDataObject? clipboardObject) => false;

	/// <summary>Contacts carry no flag.</summary>
	public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
	}

	#endregion
}

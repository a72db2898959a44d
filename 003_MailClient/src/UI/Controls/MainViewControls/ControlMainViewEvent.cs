using System.Windows.Forms;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Query;
using MailClient.UI.Controls.Calendar;

namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// The calendar view of the main window: the calendar filling the view, or the list of events
/// in its place when the detail view is chosen.
/// </summary>
public class ControlMainViewEvent : UserControl, IMainViewControl, IItemsViewControl
{
	private readonly controlEvents controlEventList;
	private IViewProvider? cachedProvider;
	private IViewProvider? cachedAgendaProvider;
	private Folder? cachedFolderNew;
	private Folder? cachedFolderColumns;
	private bool searchActive;

	public ControlMainViewEvent()
	{
		ControlCalendar = new controlCalendar { Dock = DockStyle.Fill };
		controlEventList = new controlEvents { Dock = DockStyle.Fill, Visible = false };
		Controls.Add(controlEventList);
		Controls.Add(ControlCalendar);
		ControlCalendar.SelectedEventsChanged += (sender, e) => SelectedItemsChanged?.Invoke(this, e);
		controlEventList.SelectedItemsChanged += (sender, e) => SelectedItemsChanged?.Invoke(this, e);
		ControlCalendar.FolderChanged += (sender, e) => FolderChanged?.Invoke(this, new ViewProviderEventArgs { ViewProvider = ControlCalendar.Folder });
	}

	/// <summary>The calendar of the view (the date selector of the left spine is tied to it).</summary>
	public controlCalendar ControlCalendar { get; }

	/// <summary>Whether the list of events is shown in place of the calendar.</summary>
	public bool IsDetailView => controlEventList.Visible;

	/// <summary>The selected events of the calendar, or of the list in the detail view.</summary>
	public IEnumerable<EventItem> SelectedItems => IsDetailView ? controlEventList.SelectedItems : ControlCalendar.SelectedEvents;

	/// <summary>The start a new event gets: the date (and time) selected in the calendar.</summary>
	public DateTime NewEventDate => ControlCalendar.SelectedDateNew;

	/// <summary>
	/// Shows the calendar at the day of the event and selects it.
	/// </summary>
	public void SelectEvent(EventItem item)
	{
		SetDetailView(false);
		ControlCalendar.SelectedDate = item.StartLocal.Date;
		ControlCalendar.RemoveSelectedEvents(ControlCalendar.SelectedEvents.ToList());
		ControlCalendar.AddSelectedEvent(item);
	}

	/// <summary>
	/// Performs the calendar commands of the main window: Today, and SetView with the name of a
	/// view ("Day View", "Week View", "Upcoming Days View", "Work Week View", "Month View",
	/// "Detail View") or a bool telling whether the detail view (the list of events) is shown.
	/// </summary>
	public void PerformCommand(FormMainCommand command, object value = null)
	{
		switch (command)
		{
			case FormMainCommand.Today:
				SetDetailView(false);
				ControlCalendar.GoToToday();
				break;

			case FormMainCommand.Delete:
				// Shift deletes permanently.
				if (IsDetailView)
					controlEventList.Delete(ModifierKeys == Keys.Shift, false, false);
				else
					ControlCalendar.DeleteSelected(ModifierKeys == Keys.Shift, false);
				break;

			case FormMainCommand.Open:
				if (IsDetailView)
					controlEventList.Open(false);
				else
					ControlCalendar.Open();
				break;

			case FormMainCommand.Print when IsDetailView:
				controlEventList.Print(false, false);
				break;

			case FormMainCommand.PrintAll when IsDetailView:
				controlEventList.PrintAll(false);
				break;

			case FormMainCommand.SelectAll when IsDetailView:
				controlEventList.DataGrid.SelectAll();
				break;

			case FormMainCommand.SaveAs when IsDetailView:
				controlEventList.SaveAs(false);
				break;

			case FormMainCommand.MoveToFolder when IsDetailView && value is Folder target:
				controlEventList.MoveToFolder(target, false);
				break;

			case FormMainCommand.CopyToFolder when IsDetailView && value is Folder target:
				controlEventList.CopyToFolder(target, false);
				break;

			case FormMainCommand.SetView when value is bool detailView:
				SetDetailView(detailView);
				break;

			case FormMainCommand.SetView when value is string viewName:
				switch (viewName)
				{
					case "Detail View":
						SetDetailView(true);
						return;
					case "Day View":
						ControlCalendar.ActualViewType = controlCalendar.ViewType.Day;
						break;
					case "Week View":
						ControlCalendar.ActualViewType = controlCalendar.ViewType.Week;
						ControlCalendar.ShowUpcomingDays = false;
						break;
					case "Upcoming Days View":
						ControlCalendar.ActualViewType = controlCalendar.ViewType.Week;
						ControlCalendar.ShowUpcomingDays = true;
						break;
					case "Work Week View":
						ControlCalendar.ActualViewType = controlCalendar.ViewType.WorkWeek;
						break;
					case "Month View":
						ControlCalendar.ActualViewType = controlCalendar.ViewType.Month;
						break;
				}
				SetDetailView(false);
				break;
		}
	}

	/// <summary>
	/// The name of the view shown, as the main window's calendar buttons know it.
	/// </summary>
	public string CurrentViewName
	{
		get
		{
			if (IsDetailView)
				return "Detail View";
			switch (ControlCalendar.ActualViewType)
			{
				case controlCalendar.ViewType.Day:
					return "Day View";
				case controlCalendar.ViewType.WorkWeek:
					return "Work Week View";
				case controlCalendar.ViewType.Month:
					return "Month View";
				default:
					return ControlCalendar.ShowUpcomingDays ? "Upcoming Days View" : "Week View";
			}
		}
	}

	private void SetDetailView(bool detailView)
	{
		SetDetailViewCore(detailView);
		// The main window checks the button of the view shown.
		EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", CurrentViewName));
	}

	private void SetDetailViewCore(bool detailView)
	{
		if (detailView == IsDetailView)
			return;
		if (detailView)
		{
			controlEventList.Visible = true;
			ControlCalendar.Visible = false;
		}
		else
		{
			// The selection made in the list is carried over to the calendar.
			ControlCalendar.SynchronizeSelectedEventsWithEventList(controlEventList);
			ControlCalendar.Visible = true;
			controlEventList.Visible = false;
		}
	}

	#region IMainViewControl

	public event EventHandler<MainViewControlEventArgs>? EventOccurred;

	public IViewProvider? ViewProvider => ControlCalendar.Folder;

	public bool ShowSearchBox => true;

	/// <summary>The calendar shows no sub-view of its folder.</summary>
	public QueryCondition? SubViewQuery => null;

	public void RefreshData()
	{
		ControlCalendar.RefreshCalendar();
	}

	public void RefreshView()
	{
		ControlCalendar.ApplySettings();
	}

	/// <summary>
	/// After midnight: the calendar moves its mark of today, the list redraws its date groups.
	/// </summary>
	public void RefreshGroups()
	{
		ControlCalendar.RefreshCalendar();
		controlEventList.DataGrid.Invalidate();
	}

	/// <summary>The main window checks the button of the view shown.</summary>
	public void Activated()
	{
		EventOccurred?.Invoke(this, new MainViewControlEventArgs("ViewChanged", CurrentViewName));
	}

	public void Deactivated()
	{
	}

	/// <summary>
	/// Deleting and opening work on the selected events; printing, selecting all, saving and
	/// moving or copying to a folder on the list of the detail view.
	/// </summary>
	public CommandArgs QueryCommandState(FormMainCommand command)
	{
		bool anySelected = IsAnyItemSelected();
		switch (command)
		{
			case FormMainCommand.Today:
			case FormMainCommand.SetView:
				return new CommandArgs { Enabled = true };
			case FormMainCommand.Delete:
			case FormMainCommand.Open:
				return new CommandArgs { Enabled = anySelected };
			case FormMainCommand.Print:
				return new CommandArgs { Enabled = IsDetailView && controlEventList.CanPrint };
			case FormMainCommand.PrintAll:
				return new CommandArgs { Enabled = CanPrintAll() };
			case FormMainCommand.SelectAll:
				return new CommandArgs { Enabled = IsDetailView };
			case FormMainCommand.SaveAs:
			case FormMainCommand.MoveToFolder:
			case FormMainCommand.CopyToFolder:
				return new CommandArgs { Enabled = IsDetailView && anySelected };
			default:
				return CommandArgs.Default;
		}
	}

	public void BeginUpdate()
	{
		ControlCalendar.BeginUpdate();
	}

	public void EndUpdate()
	{
		ControlCalendar.EndUpdate();
	}

	/// <summary>The calendar draws no header of the main window's height.</summary>
	public void SetHeaderHeight(int value)
	{
	}

	public void SetViewModifiers(ViewModifiers viewModifiers)
	{
		controlEventList.ViewModifiers = viewModifiers;
	}

	#endregion

	#region IItemsViewControl

	public event EventHandler? SelectedItemsChanged;

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	/// <summary>
	/// The provider of the selected calendars goes to the calendar; the one tagged "agenda" (the
	/// same calendars with the agenda conditions, hide-past) to the list of the detail view.
	/// </summary>
	public void SetFolder(IViewProvider? provider, object? tag = null)
	{
		if (tag as string == "agenda")
		{
			cachedAgendaProvider = provider;
			controlEventList.Folder = MainViewControlExtensions.ListFolderOf(provider, cachedFolderNew);
			return;
		}
		cachedProvider = provider;
		ControlCalendar.Folder = provider!;
	}

	public void SetFolderNew(Folder? folderNew)
	{
		cachedFolderNew = folderNew;
		ControlCalendar.FolderNew = folderNew!;
		controlEventList.FolderNew = folderNew;
	}

	public void SetFolderColumns(Folder? folderColumns)
	{
		cachedFolderColumns = folderColumns;
		controlEventList.FolderColumns = folderColumns;
	}

	/// <summary>The calendar reads its events when the folder is set.</summary>
	public void WaitForSetFolderAsync()
	{
	}

	public void SelectedFolderClicked(Folder folder)
	{
		SetDetailView(false);
		ControlCalendar.GoToToday();
	}

	/// <summary>
	/// The found events are listed in the detail view; the calendar and its folders come back
	/// with ResetSearch.
	/// </summary>
	public void SetSearch(string searchTerm, IViewProvider provider, Folder? folderNew, Folder? folderColumns)
	{
		searchActive = true;
		controlEventList.FolderNew = folderNew;
		controlEventList.FolderColumns = folderColumns;
		controlEventList.Folder = MainViewControlExtensions.ListFolderOf(provider, folderNew);
		SetDetailView(true);
	}

	public void ResetSearch()
	{
		if (!searchActive)
			return;
		searchActive = false;
		SetFolderNew(cachedFolderNew);
		SetFolderColumns(cachedFolderColumns);
		SetFolder(cachedAgendaProvider, "agenda");
		SetFolder(cachedProvider);
		SetDetailView(false);
	}

	public bool IsAnyItemSelected() => IsDetailView ? controlEventList.IsAnyItemSelected : ControlCalendar.SelectedEvents.Count > 0;

	public bool CanPrintAll() => IsDetailView && controlEventList.CanPrintAll;

	/// <summary>Events are not pasted into the calendar.</summary>
	public bool CanPaste(IDataObject? clipboardObject) => false;

	/// <summary>Events carry no flag.</summary>
	public void GetFlaggedState(out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
	}

	#endregion
}

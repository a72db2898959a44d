/*
 * Connects the main form's folder trees to the item views for calendar, task, contact, note,
 * indexed-attachment and chat folders. Each handler is built around one folder type and display
 * item type, and keeps one or more AggregatedFolderHelper objects that merge the selected folder
 * with the checked folders. The base class drives a fixed sequence: FolderSelecting starts a
 * selection, and FolderSelectInternal or FoldersResetInternal reselects the helpers and hands them
 * to the main view. FolderCheck updates the helpers as checkboxes change, and RefreshFiltering
 * rebuilds query conditions from toolbar and menu state. The view event handler classes give
 * main-view controls a shared place to route their events back to the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.MainViewControls;
using MailClient.Accounts;
using MailClient.Contact.Query;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Query;
using MailClient.Storage;
using MailClient.Storage.Synchronization;
using MailClient.UI.Controls.Calendar;
using MailClient.Schedule.Recurrence;
// ReSharper disable LocalizableElement

namespace MailClient.UI.Forms
{
	/// <summary>
	/// Application main window. Provides main application user interface.
	/// </summary>
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		/// <summary>
		/// Event folder selection handler.
		/// </summary>
		internal partial class EventFolderSelectHandler : FolderSelectHandler
		{
			/// <summary>
			/// Merges the selected and checked calendar folders; its query only hides declined
			/// events, and it feeds the folder view and the date selector.
			/// </summary>
			private readonly AggregatedFolderHelper selectedEventFolderHelper = new AggregatedFolderHelper(Program.AccountManager);
			/// <summary>
			/// Merges the same folders as the selected helper, but carries the stricter agenda
			/// query built in RefreshFiltering and feeds the view's "agenda" slot.
			/// </summary>
			private readonly AggregatedFolderHelper agendaEventFolderHelper = new AggregatedFolderHelper(Program.AccountManager);

			/// <summary>
			/// Creates event folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public EventFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Calendar, DisplayItemType.Event)
			{
			}

			/// <summary>
			/// Helper for selected event folder.
			/// </summary>
			public AggregatedFolderHelper SelectedEventFolderHelper { get { return selectedEventFolderHelper; } }

			/// <summary>
			/// Helper for event folder in agenda.
			/// </summary>
			public AggregatedFolderHelper AgendaEventFolderHelper { get { return agendaEventFolderHelper; } }

			/// <inheritdoc/>
			public override void Dispose()
			{
				// Both helpers are created by this handler, so it disposes them before handing off
				// to the base.
				selectedEventFolderHelper.Dispose();
				agendaEventFolderHelper.Dispose();
				base.Dispose();
			}

			/// <inheritdoc/>
			public override void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				// Both helpers must enter the selecting state together so that the later Select
				// calls rebuild them in step.
				base.FolderSelecting(sender, e);
				selectedEventFolderHelper.StartSelect();
				agendaEventFolderHelper.StartSelect();
			}

			/// <inheritdoc/>
			protected override void SetFolders(ControlFoldersBase sender, IViewProvider? provider, Folder? folder = null)
			{
				// Passes false and an empty checked set, so each helper ends up holding at most
				// the single given folder.
				base.SetFolders(sender, provider, folder);
				selectedEventFolderHelper.Select(folder, false, Enumerable.Empty<Folder>());
				agendaEventFolderHelper.Select(folder, false, Enumerable.Empty<Folder>());
			}

			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				// Detaches the agenda slot first and reattaches it only after both helpers are
				// reselected, so the view never gets a helper that is still being rebuilt.
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				var itemsViewControl = mainViewControl as IItemsViewControl;
				itemsViewControl?.SetFolder(null, "agenda");
				selectedEventFolderHelper.Select(e.Folder, e.Checked, sender.CheckedFolders);
				agendaEventFolderHelper.Select(e.Folder, e.Checked, sender.CheckedFolders);
				// Saves the path under the event key so the same calendar can be selected again
				// later.
				Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Event], e.Folder.Path);
				// Calls base.SetFolders directly rather than the override above. The override
				// would reselect both helpers with an empty checked set and drop the checked
				// calendars just applied.
				base.SetFolders(sender, selectedEventFolderHelper, sender.SelectedFolder);

				if (itemsViewControl != null)
				{
					itemsViewControl.SetFolder(agendaEventFolderHelper, "agenda");
				}
				if (mainViewControl != null)
				{
					mainViewControl.RefreshData();
				}

				// The date selector only gets the selected helper when the folder tree sits inside
				// a calendar composite panel.
				if (sender.Parent is CalendarCompositePanel panel)
				{
					panel.DateSelector.Folder = selectedEventFolderHelper;
				}
			}

			/// <inheritdoc/>
			public override void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderCheck(sender, e);
				var controlItemsView = formMain.getMainViewControlByControlFolders(sender);
				// Matches by bit test, so a folder whose type includes the Calendar flag among
				// others still counts.
				if ((e.Folder != null) && ((e.Folder.Type & FolderType.Calendar) != 0))
				{
					// BeginUpdate and EndUpdate bracket the helper changes and the filter refresh,
					// so the view can defer redrawing until both helpers agree.
					if (controlItemsView != null) controlItemsView.BeginUpdate();
					selectedEventFolderHelper.Check(e.Folder, e.Checked);
					agendaEventFolderHelper.Check(e.Folder, e.Checked);
					// Unlike the other handlers, this one refreshes the filter whatever Check
					// returned, and only while events are the active item type and a filter is on.
					if ((formMain.activatedItemType == DisplayItemType) && formMain.IsFiltered)
					{
						formMain.RefreshFilter();
					}
					if (controlItemsView != null) controlItemsView.EndUpdate();
				}
				// Rewires the view only once the GUI is initialized and events are active. The
				// agenda slot is set before the default slot.
				if ((formMain.activatedItemType == DisplayItemType) && (formMain.guiInitialized))
				{
					var v = controlItemsView as IItemsViewControl;
					formMain.RefreshActiveViewByFolder(sender.SelectedFolder);
					v?.SetFolderColumns(sender.SelectedFolder);
					v?.SetFolder(agendaEventFolderHelper, "agenda");
					v?.SetFolder(selectedEventFolderHelper);
				}
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				// Reset reselects with includeSubfolders set and nothing marked checked, then
				// persists the folder path.
				base.FoldersResetInternal(sender, e);

				selectedEventFolderHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
				agendaEventFolderHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
				// A missing folder or a null path is stored as an empty string, so the saved key
				// is cleared and not left stale.
				if (sender.SelectedFolder == null || sender.SelectedFolder.Path == null)
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Event], String.Empty);
				}
				else
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Event], sender.SelectedFolder.Path);
				}

				formMain.getMainViewControlByControlFolders(sender)?.RefreshData();
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Only the selected helper is synchronized, because both helpers cover the same
				// folders.
				selectedEventFolderHelper.Synchronize(SynchronizationPriority.Low);
			}

			/// <summary>
			/// Sets aggregated event folder for filtered top views.
			/// </summary>
			/// <param name="filterFolderHelper">Aggregated folder.</param>
			public void SetFilter(AggregatedFolderHelper? filterFolderHelper)
			{
				// Stores the helper used by filtered top views. RefreshFiltering writes the
				// combined query into it while it is not null.
				filteredEventFolderHelper = filterFolderHelper;
			}

			/// <summary>
			/// Refreshes filtering on aggregated event folders.
			/// </summary>
			public void RefreshFiltering()
			{
				// Collects the conditions for the agenda query. The selected helper only takes the
				// declined-event condition.
				var conditions = new List<QueryCondition>();
				if (!formMain.menuItem_View_ShowDeclined.Checked)
				{
					conditions.Add(new NonDeclinedQuery());
					selectedEventFolderHelper.Query = new NonDeclinedQuery();
				}
				else
				{
					selectedEventFolderHelper.Query = null;
				}

				// Restricts the agenda to items that are not recurring or that are single
				// occurrences.
				conditions.Add(new RecurringItemTypeQuery(RecurringItemType.None, RecurringItemType.Occurrence));

				if (formMain.stripButton_HidePast.Checked)
				{
					DateTime nwt = DateTime.Now;
					// Drops seconds and smaller parts, so 14:37:52 becomes 14:37:00 and the lower
					// bound only moves once a minute.
					var now = new DateTime(nwt.Year, nwt.Month, nwt.Day, nwt.Hour, nwt.Minute, 0, DateTimeKind.Local);
					// MaxValue as the upper bound leaves the range open, so only items from the
					// current minute onward remain.
					conditions.Add(new TimeRangeQuery(now, DateTime.MaxValue));
				}

				var query = BooleanQuery.MatchAll(conditions.ToArray());

				// When the new query equals the agenda helper's current one, the method returns
				// before touching either the agenda or the filtered helper.
				if (query.Equals(agendaEventFolderHelper.Query)) return;

				agendaEventFolderHelper.Query = query;
				if (filteredEventFolderHelper != null)
				{
					// The filtered helper receives the agenda conditions AND-ed with the form's
					// current filter query.
					filteredEventFolderHelper.Query = BooleanQuery.MatchAll(agendaEventFolderHelper.Query, formMain.filterQuery);
				}
			}
		}

		/// <summary>
		/// Task folder selection handler.
		/// </summary>
		private class TaskFolderSelectHandler : FolderSelectHandler
		{
			/// <summary>
			/// Set through SetFilter. It stays null until filtered top views supply a helper.
			/// </summary>
			private AggregatedFolderHelper? filteredTaskFoldersHelper;
			private readonly AggregatedFolderHelper selectedTaskFoldersHelper = new AggregatedFolderHelper(Program.AccountManager);

			/// <summary>
			/// Creates task folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public TaskFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Task, DisplayItemType.Task)
			{
			}

			/// <summary>
			/// Helper for selected task folders.
			/// </summary>
			public AggregatedFolderHelper SelectedTaskFolderHelper { get { return selectedTaskFoldersHelper; } }

			/// <inheritdoc/>
			public override void Dispose()
			{
				selectedTaskFoldersHelper.Dispose();
				base.Dispose();
			}

			/// <inheritdoc/>
			public override void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelecting(sender, e);
				selectedTaskFoldersHelper.StartSelect();
			}

			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				// Detaches the view from its helper before the helper is reselected; SetFolders
				// below attaches it again.
				if (mainViewControl is IItemsViewControl itemsViewControl) itemsViewControl.SetFolder(null);
				selectedTaskFoldersHelper.Select(e.Folder, e.Checked, sender.CheckedFolders);
				Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Task], e.Folder.Path);
				// This class does not override SetFolders, so this runs the base implementation
				// with the freshly selected helper.
				SetFolders(sender, selectedTaskFoldersHelper, sender.SelectedFolder);
			}

			/// <inheritdoc/>
			public override void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderCheck(sender, e);
				var controlItemsView = formMain.getMainViewControlByControlFolders(sender);
				// The flag test uses this handler's own FolderType, which is Task.
				if ((e.Folder != null) && ((e.Folder.Type & FolderType) != 0))
				{
					if (controlItemsView != null) controlItemsView.BeginUpdate();
					// The filter is refreshed only when Check returns true, and only while tasks
					// are active and a filter is on.
					if (selectedTaskFoldersHelper.Check(e.Folder, e.Checked))
					{
						if ((formMain.activatedItemType == DisplayItemType) && formMain.IsFiltered)
						{
							formMain.RefreshFilter();
						}
					}
					if (controlItemsView != null) controlItemsView.EndUpdate();
				}
				if ((formMain.activatedItemType == DisplayItemType) && (formMain.guiInitialized))
				{
					var v = controlItemsView as IItemsViewControl;
					formMain.RefreshActiveViewByFolder(sender.SelectedFolder);
					// SetFolderNew receives the tree's selected folder, not the checked one.
					v?.SetFolderNew(sender.SelectedFolder);
					v?.SetFolderColumns(sender.SelectedFolder);
					v?.SetFolder(selectedTaskFoldersHelper);
				}
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				base.FoldersResetInternal(sender, e);

				// Reset reselects with subfolders included. Unlike the event handler, it does not
				// persist a path or refresh the view here.
				selectedTaskFoldersHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Task folders are synchronized at high priority; the other handlers here use low
				// priority or a full send and receive.
				selectedTaskFoldersHelper.Synchronize(SynchronizationPriority.High);
			}

			/// <summary>
			/// Sets aggregated task folders for filtered top views.
			/// </summary>
			/// <param name="filterFolderHelper">Aggregated folder.</param>
			public void SetFilter(AggregatedFolderHelper? filterFolderHelper)
			{
				filteredTaskFoldersHelper = filterFolderHelper;
			}

			/// <summary>
			/// Refreshes filtering on aggregated task folders.
			/// </summary>
			public void RefreshFiltering()
			{
				// mcTask stays null when completed tasks are shown, so the helper then gets no
				// query at all.
				QueryCondition? mcTask = null;
				if (formMain.stripButton_MarkAsCompleted.Checked)
				{
					mcTask = new NotQuery(new ItemFlagsQuery(ItemFlags.Completed));
				}
				// Uses the static Equals, so two nulls count as equal and the method returns
				// without reassigning anything.
				if (Equals(mcTask, selectedTaskFoldersHelper.Query)) return;

				selectedTaskFoldersHelper.Query = mcTask;
				if (filteredTaskFoldersHelper != null)
				{
					// Combines the completion condition with the form's filter query for the
					// filtered top views.
					filteredTaskFoldersHelper.Query = BooleanQuery.MatchAll(mcTask, formMain.filterQuery);
				}
			}
		}

		/// <summary>
		/// Contact folder selection handler.
		/// </summary>
		private class ContactFolderSelectHandler : FolderSelectHandler
		{
			/// <summary>
			/// The only helper for contacts; it merges the selected folder with the checked contact
			/// folders.
			/// </summary>
			private readonly AggregatedFolderHelper selectedContactFolderHelper = new AggregatedFolderHelper(Program.AccountManager);

			/// <summary>
			/// Creates contact folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public ContactFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Contact, DisplayItemType.Contact)
			{
			}

			/// <inheritdoc/>
			public override void Dispose()
			{
				// Disposes the helper this handler created, then the base.
				selectedContactFolderHelper.Dispose();
				base.Dispose();
			}

			/// <inheritdoc/>
			public override void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelecting(sender, e);
				// Puts the helper into its selecting state before FolderSelectInternal reselects
				// it.
				selectedContactFolderHelper.StartSelect();
			}

			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				// Detaches the view from its helper before the helper is reselected; SetFolders
				// below attaches it again.
				if (mainViewControl is IItemsViewControl itemsViewControl) itemsViewControl.SetFolder(null);
				selectedContactFolderHelper.Select(e.Folder, e.Checked, sender.CheckedFolders);
				// Saves the path under the contact key so the same folder can be selected again
				// later.
				Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Contact], e.Folder.Path);
				SetFolders(sender, selectedContactFolderHelper, sender.SelectedFolder);
			}

			/// <inheritdoc/>
			public override void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderCheck(sender, e);
				var controlItemsView = formMain.getMainViewControlByControlFolders(sender);
				if ((e.Folder != null) && ((e.Folder.Type & FolderType) != 0))
				{
					if (controlItemsView != null) controlItemsView.BeginUpdate();
					// Check's boolean result decides whether a filter refresh is needed at all.
					if (selectedContactFolderHelper.Check(e.Folder, e.Checked))
					{
						if ((formMain.activatedItemType == DisplayItemType) && formMain.IsFiltered)
						{
							formMain.RefreshFilter();
						}
					}
					if (controlItemsView != null) controlItemsView.EndUpdate();
				}
				if ((formMain.activatedItemType == DisplayItemType) && (formMain.guiInitialized))
				{
					var v = controlItemsView as IItemsViewControl;
					formMain.RefreshActiveViewByFolder(sender.SelectedFolder);
					// Passes the selected folder to SetFolderNew and SetFolderColumns before
					// handing the view the aggregated helper.
					v?.SetFolderNew(sender.SelectedFolder);
					v?.SetFolderColumns(sender.SelectedFolder);
					v?.SetFolder(selectedContactFolderHelper);
				}
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				base.FoldersResetInternal(sender, e);

				// Reset reselects the helper with subfolders included and nothing marked checked.
				selectedContactFolderHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Contact folders are synchronized at low priority.
				selectedContactFolderHelper.Synchronize(SynchronizationPriority.Low);
			}
		}

		/// <summary>
		/// Note folder selection handler.
		/// </summary>
		private class NoteFolderSelectHandler : FolderSelectHandler
		{
			/// <summary>
			/// The only helper for notes; it merges the selected folder with the checked note
			/// folders.
			/// </summary>
			private readonly AggregatedFolderHelper selectedNoteFolderHelper = new AggregatedFolderHelper(Program.AccountManager);

			/// <summary>
			/// Creates note folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public NoteFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Note, DisplayItemType.Note)
			{
			}

			/// <inheritdoc/>
			public override void Dispose()
			{
				// Disposes the helper this handler created, then the base.
				selectedNoteFolderHelper.Dispose();
				base.Dispose();
			}

			/// <inheritdoc/>
			public override void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelecting(sender, e);
				// Puts the helper into its selecting state before FolderSelectInternal reselects
				// it.
				selectedNoteFolderHelper.StartSelect();
			}

			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				// Detaches the view from its helper before the helper is reselected; SetFolders
				// below attaches it again.
				if (mainViewControl is IItemsViewControl itemsViewControl) itemsViewControl.SetFolder(null);
				selectedNoteFolderHelper.Select(e.Folder, e.Checked, sender.CheckedFolders);
				// Saves the path under the note key so the same folder can be selected again
				// later.
				Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Note], e.Folder.Path);
				SetFolders(sender, selectedNoteFolderHelper, sender.SelectedFolder);
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				base.FoldersResetInternal(sender, e);

				selectedNoteFolderHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
				// Like the event handler, a missing folder or a null path clears the saved key to
				// an empty string.
				if (sender.SelectedFolder == null || sender.SelectedFolder.Path == null)
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Note], String.Empty);
				}
				else
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Note], sender.SelectedFolder.Path);
				}

				// Reloads the main view after the helper and the saved key are updated.
				formMain.getMainViewControlByControlFolders(sender)?.RefreshData();
			}

			/// <inheritdoc/>
			public override void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderCheck(sender, e);
				var controlItemsView = formMain.getMainViewControlByControlFolders(sender);
				if ((e.Folder != null) && ((e.Folder.Type & FolderType) != 0))
				{
					if (controlItemsView != null) controlItemsView.BeginUpdate();
					// The filter is refreshed only when Check returns true, and only while notes
					// are active and a filter is on.
					if (selectedNoteFolderHelper.Check(e.Folder, e.Checked))
					{
						if ((formMain.activatedItemType == DisplayItemType) && formMain.IsFiltered)
						{
							formMain.RefreshFilter();
						}
					}
					if (controlItemsView != null) controlItemsView.EndUpdate();
				}
				if ((formMain.activatedItemType == DisplayItemType) && (formMain.guiInitialized))
				{
					var v = controlItemsView as IItemsViewControl;
					formMain.RefreshActiveViewByFolder(sender.SelectedFolder);
					// Passes the selected folder to SetFolderNew and SetFolderColumns before
					// handing the view the aggregated helper.
					v?.SetFolderNew(sender.SelectedFolder);
					v?.SetFolderColumns(sender.SelectedFolder);
					v?.SetFolder(selectedNoteFolderHelper);
				}
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Note folders are synchronized at low priority.
				selectedNoteFolderHelper.Synchronize(SynchronizationPriority.Low);
			}
		}

		/// <summary>
		/// Indexed attachment folder selection handler.
		/// </summary>
		private class IndexedAttachmentFolderSelectHandler : FolderSelectHandler
		{
			/// <summary>
			/// Creates indexed attachment folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public IndexedAttachmentFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Indexed, DisplayItemType.IndexedAttachment)
			{
			}

			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				// Uses no aggregated helper, so the view is bound straight to the chosen folder.
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				var v = mainViewControl as IItemsViewControl;
				// A folder that is neither physical nor a category gives SetFolderNew null.
				v?.SetFolderNew(e.Folder.IsPhysicalOrCategory ? e.Folder : null);
				v?.SetFolderColumns(e.Folder);
				v?.SetFolder(e.Folder);
				// On select, the tree's virtual path is saved, or an empty string when it is null.
				// Reset below saves the folder's Path instead.
				Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.IndexedAttachment], sender.SelectedFolderVirtualPath ?? String.Empty);
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				base.FoldersResetInternal(sender, e);

				var folder = sender.SelectedFolder;
				// Binds only a folder whose type carries the Indexed flag. Otherwise the view is
				// cleared, but only once the GUI is initialized.
				if (folder != null && ((folder.Type & FolderType) != 0))
				{
					SetFolders(sender, folder, folder);
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.IndexedAttachment], folder.Path);
				}
				else if (formMain.guiInitialized)
				{
					SetFolders(sender, null);
				}
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Synchronizing this view marks the user online and runs a send and receive on all
				// accounts, not on one folder.
				Program.AccountManager.UserOnline = true;
				Program.AccountManager.SendAndReceiveAll(true);
			}
		}

		/// <summary>
		/// Chat folder selection handler.
		/// </summary>
		private class ChatFolderSelectHandler : FolderSelectHandler
		{
			/// <inheritdoc/>
			public override Boolean SupportsFolderSelection => false;

			/// <summary>
			/// The chat helper, under the name it has here. It is dropped on dispose, started on
			/// selecting, and reselected on reset, but FolderSelectInternal does not reselect it.
			/// </summary>
			private readonly AggregatedFolderHelper selectedNoteFolderHelper = new AggregatedFolderHelper(Program.AccountManager);

			/// <summary>
			/// Creates chat folder selection handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public ChatFolderSelectHandler(formMain formMain) : base(formMain, FolderType.Chat, DisplayItemType.Chat)
			{
			}

			/// <inheritdoc/>
			public override void Dispose()
			{
				// Disposes the helper this handler created, then the base.
				selectedNoteFolderHelper.Dispose();
				base.Dispose();
			}

			/// <inheritdoc/>
			public override void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelecting(sender, e);
				// Puts the helper into its selecting state, even though this handler reports no
				// folder selection support.
				selectedNoteFolderHelper.StartSelect();
			}


			/// <inheritdoc/>
			protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderSelectInternal(sender, e);
				var mainViewControl = formMain.getMainViewControlByControlFolders(sender);
				IItemsViewControl? itemsViewControl = mainViewControl as IItemsViewControl;

				// Hands the view the helper as it stands, then works out the account from the tree
				// node that is selected.
				SetFolders(sender, selectedNoteFolderHelper, sender.SelectedFolder);

				if (itemsViewControl is ControlMainViewChat chatView)
				{
					if (sender is controlChatFolders _controlChatFolders)
					{
						IIMAccount? imAccount = null;
						// Node types are tested in order: a contact node opens a direct channel, a
						// chat node opens a special channel, an account node or a child of a chat
						// node only sets the account. Any other node leaves imAccount null.
						if (_controlChatFolders.TreeView.SelectedNode is ChatUserTreeNode chatUserNode)
						{
							// For a contact node, the account comes from the account that owns the
							// contact's folder, cast to IIMAccount.
							imAccount = chatUserNode.Contact.Folder.Account as IIMAccount;

							// isChat is false for a direct contact. The right side stays hidden
							// unless the event asks for focus after selecting.
							chatView.SelectChannel(chatUserNode.Contact, isChat: false, hideRightSide: !e.FocusAfterSelect);
						}
						else if (_controlChatFolders.TreeView.SelectedNode is ChatTreeNode chatChannelNode)
						{
							imAccount = chatChannelNode.IMAccount;
							chatView.SetAccount(imAccount);

							chatView.SelectSpecialChannel(imAccount, chatChannelNode.Type);
						}
						else if (_controlChatFolders.TreeView.SelectedNode is ChatAccountTreeNode chatAccountNode)
						{
							imAccount = chatAccountNode.IMAccount;

							chatView.SetAccount(imAccount);
						}
						else if (_controlChatFolders.TreeView.SelectedNode?.Parent is ChatTreeNode chatParentNode)
						{
							imAccount = chatParentNode.IMAccount;

							chatView.SetAccount(imAccount);
						}

						// Type patterns do not match null, so a null account, or any account that
						// is neither Slack nor Teams, falls through to IM.
						ItemType itemType = imAccount switch
						{
							Protocols.Slack.SlackAccount => ItemType.Slack,
							Protocols.Teams.TeamsAccount => ItemType.Teams,
							_ => ItemType.IM,
						};

						// Sets the item type the search header searches, so it follows the
						// selected chat service.
						formMain.controlSearchHeader.SearchedItemType = itemType;
					}
				}
			}

			/// <inheritdoc/>
			protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
			{
				base.FoldersResetInternal(sender, e);

				// Reset reselects with subfolders included, then persists the path or clears it,
				// and reloads the view.
				selectedNoteFolderHelper.Select(sender.SelectedFolder, false, sender.CheckedFolders, includeSubfolders: true);
				if (sender.SelectedFolder == null || sender.SelectedFolder.Path == null)
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Chat], String.Empty);
				}
				else
				{
					Program.Settings.SetDynamicKeyStringValue(formMain.lastSelectedFolderSettingsKeys[DisplayItemType.Chat], sender.SelectedFolder.Path);
				}

				formMain.getMainViewControlByControlFolders(sender)?.RefreshData();
			}

			/// <inheritdoc/>
			public override void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
			{
				base.FolderCheck(sender, e);
				var controlItemsView = formMain.getMainViewControlByControlFolders(sender);
				// The filter is refreshed only when Check returns true, and only while chats are
				// active and a filter is on.
				if ((e.Folder != null) && ((e.Folder.Type & FolderType) != 0))
				{
					if (controlItemsView != null) controlItemsView.BeginUpdate();
					if (selectedNoteFolderHelper.Check(e.Folder, e.Checked))
					{
						if ((formMain.activatedItemType == DisplayItemType) && formMain.IsFiltered)
						{
							formMain.RefreshFilter();
						}
					}
					if (controlItemsView != null) controlItemsView.EndUpdate();
				}
				if ((formMain.activatedItemType == DisplayItemType) && (formMain.guiInitialized))
				{
					var v = controlItemsView as IItemsViewControl;
					formMain.RefreshActiveViewByFolder(sender.SelectedFolder);
					// Unlike the task, contact and note handlers, this one does not call
					// SetFolderNew.
					v?.SetFolderColumns(sender.SelectedFolder);
					v?.SetFolder(selectedNoteFolderHelper);
				}
			}

			/// <inheritdoc/>
			public override void Synchronize()
			{
				// Chat folders are synchronized at low priority.
				selectedNoteFolderHelper.Synchronize(SynchronizationPriority.Low);
			}
		}

		/// <summary>
		/// Main view user interface event handler.
		/// </summary>
		private abstract class ViewEventHandler
		{
			/// <summary>Main form instance.</summary>
			protected formMain formMain;

			/// <summary>
			/// Creates view event handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public ViewEventHandler(formMain formMain)
			{
				// Subclasses reach the form's state through this field.
				this.formMain = formMain;
			}

			/// <summary>
			/// Controls user interface event handle method.
			/// </summary>
			/// <param name="sender">The source of the event.</param>
			/// <param name="e">A <see cref="MailClient.UI.Controls.MainViewControls.MainViewControlEventArgs"/> that contains the event data.</param>
			public abstract void HandleEvent(object? sender, MainViewControlEventArgs e);
		}

		/// <summary>
		/// Mail navigation user interface event handler.
		/// </summary>
		private partial class MailViewEventHandler : ViewEventHandler
		{
			/// <summary>
			/// Creates mail folder view event handler.
			/// </summary>
			/// <param name="formMain">Main form instance.</param>
			public MailViewEventHandler(formMain formMain) : base(formMain)
			{
			}
		}
	}
}

/*
 * Hosts a grid of task items and carries out list commands on them: open, save as, print, move or
 * copy to a folder, delete and mark as completed. Most commands share one rule for what they act
 * on. A context-menu command on an unselected focused row affects only CurrentItem. Otherwise the
 * command takes the whole selection, after the grid has had the chance to select rows under
 * selected group headers and the user has agreed to that change. The constructor sets menu images,
 * stores reminder offsets in menu Tags and, outside design mode, hooks the move/copy folder
 * histories and the SystemEvents locale event. Dispose unhooks those events. SetFilterType shows
 * or hides filter menu entries and picks the matching column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.UI.Schedule;
using MailClient.Common.UI;
using MailClient.Printing.Task;
using MailClient.Common.UI.Controls;
using OperationException = MailClient.Storage.Application.OperationException;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.Schedule;
using ITask = MailClient.Schedule.Task.ITask;
using MailClient.Resources.UI;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.Tasks
{
	using Forms = MailClient.Resources.UI.Forms;

	public partial class controlTasks : controlTasksNonGenericParent, Categories.ICategoryGroupEditable, IControlWithPopup
	{
		#region private members

		/// <summary>
		/// Backing field for ViewType, whose setter calls ResetMultiline only when the value
		/// actually changes.
		/// </summary>
		private TaskViewType viewType;

		/// <summary>
		/// Stays null in design mode, because the constructor creates the calendar only at run
		/// time; Dispose relies on that null check.
		/// </summary>
		private readonly MonthCalendar contextMenuCalendar = null;

		/// <summary>
		/// Designer container, disposed at the end of Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ContextMenuStripEx menuStripNoDataLocationContext;
		private ToolStripMenuItemEx menuItem_NoData_NewTask;
		private ContextMenuStripEx menuStripContext;
		private ToolStripMenuItemEx menuItem_Context_Open;
		private ToolStripMenuItemEx menuItem_Context_SaveAs;
		private ToolStripMenuItemEx menuItem_Context_Print;
		private ToolStripSeparator menuItem_Context_Separator1;
		private ToolStripMenuItemEx menuItem_Context_MoveToFolder;
		private ToolStripMenuItemEx menuItem_Context_CopyToFolder;
		private ToolStripMenuItemEx menuItem_Context_Delete;
		private ToolStripSeparator menuItem_Context_Separator2;
		private ToolStripMenuItemEx menuItem_Context_ShowAsICalendar;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripCategorize menuItem_Context_Tag;
		private ToolStripMenuItemEx menuItem_Context_PrintSelected;
		private ContextMenuStripEx menuStripContextGroupHeader;
		private ToolStripMenuItemEx menuItem_GroupHeader_CollapseAll;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExpandAll;
		private ToolStripSeparator menuItem_GroupHeader_Separator1;
		private ToolStripMenuItemEx menuItem_GroupHeader_SaveAs;
		private ToolStripMenuItemEx menuItem_GroupHeader_PrintSelected;
		private ToolStripSeparator menuItem_GroupHeader_Separator4;
		private ToolStripMenuItemEx menuItem_GroupHeader_MoveToFolder;
		private ToolStripMenuItemEx menuItem_GroupHeader_Copy;
		private ToolStripMenuItemEx menuItem_GroupHeader_Delete;
		private ToolStripSeparator menuItem_GroupHeader_Separator2;
		private ToolStripCategorize menuItem_GroupHeader_Tag;
		private ToolStripMenuItemEx menuItem_Context_Export;
		private ToolStripMenuItemEx menuItem_Context_Export_ExportToCSV;
		private ToolStripMenuItemEx menuItem_Context_Export_ExportToHTML;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator menuItem_GroupHeader_Separator3;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToCSV;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToHTML;
		private ToolStripMenuItemEx menuItem_Context_Accepted;
		private ToolStripMenuItemEx menuItem_Context_Declined;
		private ToolStripMenuItemEx menuItem_Context_Tentative;
		private ToolStripMenuItemEx menuItem_Context_Completed;
		private ToolStripMenuItemEx menuItem_Context_InProgress;
		private ToolStripSeparator menuItem_Context_SeparatorStatus;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator menuItem_GroupHeader_Separator5;
		private ControlAnimatedPopUp taskSavedPopup;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem openItemsToolStripMenuItem;
		private ToolStripMenuItemEx menuItem_Context_Due;
		private ToolStripMenuItemEx menuItem_Context_Status;
		private ToolStripMenuItemEx menuItem_Context_Reminder;
		private ToolStripMenuItemEx menuItem_Context_Status_InProgress;
		private ToolStripMenuItemEx menuItem_Context_Status_Completed;
		private ToolStripMenuItemEx menuItem_Context_Status_Deferred;
		private ToolStripMenuItemEx menuItem_Context_Status_WaitingOnSomeoneElse;
		private ToolStripMenuItemEx menuItem_Context_Status_NotStarted;
		private ToolStripMenuItemEx menuItem_Context_Reminder_NoReminder;
		private ToolStripMenuItemEx menuItem_Context_Reminder_In30Minutes;
		private ToolStripMenuItemEx menuItem_Context_Reminder_In1Hour;
		private ToolStripMenuItemEx menuItem_Context_Reminder_In3Hours;
		private ToolStripMenuItemEx menuItem_Context_Reminder_Today;
		private ToolStripMenuItemEx menuItem_Context_Reminder_Tomorrow;
		private ToolStripMenuItemEx menuItem_Context_Reminder_In3Days;
		private ToolStripMenuItemEx menuItem_Context_Reminder_InAWeek;
		private ToolStripMenuItemEx menuItem_Context_Reminder_InAMonth;
		private ToolStripMenuItemEx menuItem_Context_Reminder_In3Months;
		private ToolStripMenuItemEx menuItem_Context_Reminder_CurrentSetting;
		private ToolStripSeparator menuItem_Context_Reminder_CurrentSettingSeparator;
		private ContextMenuStripEx menuStripFilterContext;
		private ToolStripMenuItemEx menuItem_Filter_Filterby;
		private ToolStripSeparator menuItem_Filter_Separator1;
		private ToolStripMenuItemEx menuItem_Filter_Completed;
		private ToolStripMenuItemEx menuItem_Filter_InProgress;
		private ToolStripMenuItemEx menuItem_Filter_Deferred;
		private ToolStripMenuItemEx menuItem_Filter_WaitingForSomeoneElse;
		private ToolStripSeparator menuItem_Filter_Separator2;
		private ToolStripMenuItemEx menuItem_Filter_WithAttachments;
		private ToolStripMenuItemEx menuItem_Filter_Recurrent;
		private ToolStripSeparator menuItem_Filter_Separator3;
		private ToolStripMenuItemEx menuItem_Filter_AssignedToSomebody;
		private ToolStripMenuItemEx menuItem_Filter_AssignedToNone;
		private ToolStripSeparator menuItem_Filter_Separator4;
		private ToolStripSelectCategory menuItem_Filter_Tag;
		private ToolStripMenuItemEx menuItem_Filter_NotStarted;
		private ToolStripSeparator menuItem_Filter_Separator5;
		private ToolStripMenuItemEx menuItem_Filter_ShowCompleted;
		private ToolStripMenuItemEx menuItem_Context_Properties;

		#endregion

		#region public interface

		/// <summary>
		/// Get or set the view type: DetailView or TableView.
		/// </summary>
		public TaskViewType ViewType
		{
			get => viewType;
			set
			{
				// The comparison skips a needless ResetMultiline when the same view type is
				// assigned again.
				if ( viewType != value )
				{
					viewType = value;
					ResetMultiline();
				}
			}
		}

		/// <summary>
		/// Written only by SetFilterType, which also adjusts the filter menu and column layout to
		/// match.
		/// </summary>
		public FilterType ActiveFilterType { get; private set; }

		public ControlTaskDetail BoundTaskDetail { get; set; }

		#endregion

		#region controlTasks()

		public controlTasks()
		{
			InitializeComponent();

			menuItem_Context_Accepted.ImageList = MultiResImageResources.Tick;
			menuItem_Context_Declined.ImageList = ImageResources.Cross;
			menuItem_Context_Tentative.ImageList = MultiResImageResources.Tentative;
			menuItem_Context_Completed.ImageList = MultiResImageResources.Completed;
			menuItem_Context_InProgress.ImageList = MultiResImageResources.Inprogress;

			Editable = true;

			GridStyle = Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.IW_Grid_Style_Simple_List;

			HighLightedFontStyle = Common.UI.FontStyleEx.Bold;

			NoItemsText = Controls_base.NoTasksToShow;

			DataGrid.AddNewItemText = Controls_base.AddNewTask;
			DataGrid.ScrollDownWithNewItems = false;
			// The add-item row binds to the Summary property while the grid is in multiline mode.
			DataGrid.AddItemRowSaveBindingInMultilineMode = nameof(TaskItem.Summary);

			// Same starting layout as the default arm of SetFilterType, so the grid looks
			// unfiltered until a filter type is set.
			columnDefaultConfigPair = ColumnDefaultConfigPair.TasksAll;
			BehaviourHandler = new TaskItemBehaviour(this);

			menuItem_Context_Tag.SetCategoryGroup(this, ItemType.Task, true);
			menuItem_GroupHeader_Tag.SetCategoryGroup(this, ItemType.Task, true);

			menuItem_Context_Print.ImageList = MultiResImageResources.Print;
			menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
			menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
			menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
			menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
			menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
			menuItem_Context_Open.ImageList = MultiResImageResources.Open;

			menuItem_Context_Reminder.ImageList = MultiResImageResources.Reminder;

			// A span of minus one tick is the only negative Tag set here, which keeps the
			// no-reminder entry apart from the positive offsets below. Today and CurrentSetting
			// get no Tag in this constructor.
			menuItem_Context_Reminder_NoReminder.Tag = new TimeSpan( -1 );
			menuItem_Context_Reminder_In30Minutes.Tag = TimeSpan.FromMinutes( 30 );
			menuItem_Context_Reminder_In1Hour.Tag = TimeSpan.FromHours( 1 );
			menuItem_Context_Reminder_In3Hours.Tag = TimeSpan.FromHours( 3 );
			// Tomorrow is stored as a plain 24-hour offset, the same kind of value as the other
			// day-based entries.
			menuItem_Context_Reminder_Tomorrow.Tag = TimeSpan.FromDays( 1 );
			menuItem_Context_Reminder_In3Days.Tag = TimeSpan.FromDays( 3 );
			menuItem_Context_Reminder_InAWeek.Tag = TimeSpan.FromDays( 7 );
			menuItem_Context_Reminder_InAMonth.Tag = TimeSpan.FromDays( 30 );
			menuItem_Context_Reminder_In3Months.Tag = TimeSpan.FromDays( 90 );

			menuItem_Filter_WithAttachments.ImageList = MultiResImageResources.Attachment;
			menuItem_Filter_Recurrent.ImageList = MultiResImageResources.Repeat;
			menuItem_Filter_Tag.ImageList = MultiResImageResources.TagOutline;

			// The calendar, folder-history hooks and system event subscription are created only at
			// run time, so the designer never holds Program-level or static references.
			if ( !UIUtils.DesignMode )
			{
				contextMenuCalendar = new MonthCalendar();
				contextMenuCalendar.DateSelected += contextMenuCalendar_DateSelected;

				// Both handlers pass fromContextMenu as true, so a folder picked from history uses
				// the same selection rule as the context menu.
				Program.MoveToFolderHistory.SetupMenuItemEvents( menuItem_Context_MoveToFolder, FolderType.Task, (folder) => MoveToFolder( folder, true ) );
				Program.MoveToFolderHistory.SetupMenuItemEvents( menuItem_GroupHeader_MoveToFolder, FolderType.Task, (folder) => MoveToFolder( folder, true ) );

				// A static event keeps this control reachable until Dispose removes the handler.
				SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;

				Program.CopyToFolderHistory.SetupMenuItemEvents( menuItem_Context_CopyToFolder, FolderType.Task, (folder) => CopyToFolder( folder, true ) );
				Program.CopyToFolderHistory.SetupMenuItemEvents( menuItem_GroupHeader_Copy, FolderType.Task, (folder) => CopyToFolder( folder, true ) );
			}
		}

		#endregion

		/// <summary>
		/// Handlers are detached before the calendar and components are disposed, so no event can
		/// reach a disposed object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( contextMenuCalendar != null )
				{
					contextMenuCalendar.DateSelected -= contextMenuCalendar_DateSelected;
				}

				// The handler is removed whether or not design mode was active when it was added.
				SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;

				if ( !UIUtils.DesignMode )
				{
					// The null-conditional covers design mode, where the calendar was never
					// created.
					contextMenuCalendar?.Dispose();
				}

				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Animated popup

		/// <summary>
		/// Sends the text to the embedded popup; undo asks the popup to offer an undo for the
		/// action just shown.
		/// </summary>
		public void RunAnimation(string text, bool undo = false)
		{
			taskSavedPopup.RunAnimation(text, undo);
		}

		public void RunAnimation(ControlAnimatedPopUp.AnimationSetup setup)
		{
			taskSavedPopup.RunAnimation(setup);
		}

		#endregion

		#region RefreshFolders()

		public override Folder FolderNew
		{
			get => base.FolderNew;
			set
			{
				base.FolderNew = value;
				// The add-item row appears only for a writable folder that is physical or a
				// category. A null folder, for example, hides it.
				DataGrid.ShowAddItemRow = FolderNew != null && !FolderNew.IsReadOnly && FolderNew.IsPhysicalOrCategory;
			}
		}

		#endregion

		#region Application_CultureChanged

		/// <summary>
		/// The localized texts are refreshed before the base handler runs, so any redraw it causes
		/// already uses the new language.
		/// </summary>
		protected override void Application_CultureChanged(object sender, EventArgs e)
		{
			NoItemsText = Controls_base.NoTasksToShow;

			DataGrid.AddNewItemText = Controls_base.AddNewTask;

			base.Application_CultureChanged(sender, e);
		}

		#endregion

		#region SystemEvents_LocaleChanged

		protected void SystemEvents_LocaleChanged(object sender, EventArgs e)
		{
		    // column header name must be refreshed but other parts of the application do not use controlTasks
            // so do not call Application_CultureChanged() 
		    DataGrid.Invalidate();
		}

		#endregion

		#region Delete()

		/// <summary>
		/// Returns at once with no folder. The item set comes from the shared selection rule, and
		/// the group-header prompt is skipped when noConfirmation is set.
		/// </summary>
		public override void Delete(bool permanently, bool fromContextMenu, bool noConfirmation)
		{
			if ( Folder == null ) return;

			List<TaskItem> selectedTasks;
			if ( IsFocusedItemSelected || !fromContextMenu )
			{
				// When the header-row call returns true and confirmation isn't suppressed, the
				// user is asked whether the selection may change; a refusal cancels the delete.
				if ( DataGrid.SelectRowsOfSelectedGroupHeaders() && !noConfirmation && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders( ParentForm ) )
					return;

				// Copies the selection so the delete works on a fixed list even if the grid's
				// selection changes during it.
				selectedTasks = new List<TaskItem>( SelectedItems );
			}
			else
			{
				selectedTasks = new List<TaskItem>();

				if ( CurrentItem != null )
					selectedTasks.Add( CurrentItem );
			}

			Delete( selectedTasks, permanently, noConfirmation );
		}

		/// <summary>
		/// An empty sequence returns before the cursor changes, so nothing is shown and nothing is
		/// deleted.
		/// </summary>
		private void Delete(IEnumerable<TaskItem> selectedTasks, bool permanently, bool noConfirmation)
		{
			if ( selectedTasks.Count() == 0 ) return;

			Cursor.Current = Cursors.WaitCursor;

			try
			{
				var result = UIUtils.DeleteItemsWithUndo( selectedTasks, permanently, noConfirmation, ParentForm );

                // The result is a flag set. ItemsDeleted takes precedence over OccurrenceChanged,
                // and undo is offered only when the delete was not permanent.
                if ( (result & UIUtils.DeleteItemsResult.ItemsDeleted) != 0 )
                {
                    taskSavedPopup.RunAnimation( Controls_base.TaskDeleted, !permanently );
                }
                else if ( (result & UIUtils.DeleteItemsResult.OccurrenceChanged) != 0 )
                {
                    taskSavedPopup.RunAnimation( Controls_base.OccurrenceDeleted, false );
                }
			}
			catch ( OperationException ex )
			{
				MessageBox.Show( ex.Message, Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				OperationException oe = ex.InnerException as OperationException;
				if(oe != null)
				{
					MessageBox.Show(oe.Message, Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					throw;
				}
			}

			Cursor.Current = Cursors.Arrow;
		}

		#region SelectedTaskChanged

        /// <summary>
        /// This event is NOT raised by selection change, use AfterSelect instead.
        /// </summary>
		public event EventHandler SelectedTaskChanged;

		/// <summary>
		/// Raised only when this method is called, never by grid selection changes.
		/// </summary>
		public virtual void OnSelectedTaskChanged(EventArgs e)
		{
			SelectedTaskChanged?.Invoke( this, e );
		}

		#endregion

		#endregion

		#region Print()

		/// <summary>
		/// Uses the same selection rule as Delete but has no group-header prompt.
		/// </summary>
		public void Print(bool fromContextMenu, bool printPreview)
		{
			List<ITask> selectedTasks;
			if ( IsFocusedItemSelected || !fromContextMenu )
			{
				selectedTasks = new List<ITask>( SelectedItems.Cast<ITask>() );
			}
			else
			{
				selectedTasks = new List<ITask>();

				if ( CurrentItem != null )
					selectedTasks.Add( CurrentItem );
			}

			Print( selectedTasks, printPreview );
		}

		private void Print(List<ITask> items, bool printPreview)
		{
			// Exactly one task prints in the detail layout. Any other count, zero included, prints
			// in the table layout.
			TaskPrintView view = items.Count == 1 ? new TaskDetailView() : (TaskPrintView)new TaskTableView();
			TaskPrinter.PrintMultiple( this, items, view, printPreview );
		}

		public void PrintAll(bool printPreview)
		{
			// A null data source becomes an empty list rather than an exception.
			var list = new List<ITask>( DataGrid.DataSource?.Cast<ITask>() ?? Array.Empty<ITask>() );
			Print( list, printPreview );
		}

		public bool CanPrint
		{
			get
			{
				// True as soon as one selected item exists; the predicate accepts every element.
				return SelectedItems.Any( x => true );
			}
		}
		public bool CanPrintAll
		{
			get
			{
				var list = DataGrid.DataSource;
				// False both when there is no data source and when it is empty.
				return list != null && list.Count > 0;
			}
		}

		#endregion

		#region Open()

		public void Open(bool fromContextMenu)
		{
			// From the context menu it opens ActiveItems, otherwise SelectedItems. The list is a
			// copy, so opening items cannot change the collection being read.
			UIUtils.OpenMultipleItems( ParentForm, new List<TaskItem>( fromContextMenu ? ActiveItems : SelectedItems ), null, null );
		}

		#endregion

		#region FocusedTask

		/// <summary>
		/// Null when nothing is focused or when the focused item isn't an ITask.
		/// </summary>
		public ITask FocusedTask => DataGrid.FocusedItem as ITask;

		#endregion

		#region SetFilterType()

		/// <summary>
		/// Example: Completed hides the NotStarted, InProgress, Deferred, Waiting and Completed
		/// entries, which also hides the first separator, and selects the TasksCompleted layout.
		/// Today hides NotStarted, InProgress and Completed, keeps Deferred and Waiting, and uses
		/// TasksAll.
		/// </summary>
		public void SetFilterType(FilterType type)
		{
			ActiveFilterType = type;

			// A chained assignment gives both entries the same visibility.
			menuItem_Filter_NotStarted.Available = menuItem_Filter_InProgress.Available = type != FilterType.Completed && type != FilterType.Today;

			menuItem_Filter_Deferred.Available = type != FilterType.Upcoming && type != FilterType.Completed;

			menuItem_Filter_WaitingForSomeoneElse.Available = type != FilterType.Completed;

			menuItem_Filter_Completed.Available = type != FilterType.Upcoming && type != FilterType.Today && type != FilterType.Completed;

			// The separator is shown only when at least one status entry above it is visible.
			menuItem_Filter_Separator1.Available = menuItem_Filter_NotStarted.Available || menuItem_Filter_InProgress.Available || menuItem_Filter_Deferred.Available || menuItem_Filter_WaitingForSomeoneElse.Available || menuItem_Filter_Completed.Available;

			ColumnDefaultConfigPair = type switch
			{
				FilterType.Upcoming => ColumnDefaultConfigPair.TasksUpcoming,
				FilterType.Completed => ColumnDefaultConfigPair.TasksCompleted,
				_ => ColumnDefaultConfigPair.TasksAll,
			};
		}

		#endregion

		#region FolderColumnsLastItem

		/// <summary>
		/// Reads and writes go through FolderColumns when it exists. Without it the getter returns
		/// null and the setter does nothing.
		/// </summary>
		protected override TaskItem FolderColumnsLastItem
		{
			get => FolderColumns?.LastActiveTask;
			set
			{
				if ( FolderColumns != null )
				{
					FolderColumns.LastActiveTask = value;
				}
			}
		}

		#endregion

		#region FolderColumnsEnsureVisible

		protected override bool FolderColumnsEnsureVisible
		{
			// Reports false when no FolderColumns exist.
			get => (FolderColumns != null) && FolderColumns.LastTaskEnsureVisible;
			set
			{
				if ( FolderColumns != null )
				{
					FolderColumns.LastTaskEnsureVisible = value;
				}
			}
		}

		#endregion

		#region CopyTasksToFolder()

		private void menuItem_Context_Open_Click(object sender, EventArgs e)
		{
			Open( true );
		}

		private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
		{
			SaveAs( true );
		}

		public void MoveToFolder(Folder targetFolder, bool fromContextMenu)
		{
			MoveOrCopyToFolder( targetFolder, move: true, fromContextMenu );
		}

		public void CopyToFolder(Folder targetFolder, bool fromContextMenu)
		{
			MoveOrCopyToFolder( targetFolder, move: false, fromContextMenu );
		}

		/// <summary>
		/// Picks items by the shared selection rule and does nothing when none remain.
		/// </summary>
		private void MoveOrCopyToFolder(Folder targetFolder, bool move, bool fromContextMenu)
		{
			List<TaskItem> selectedItems;
			if ( IsFocusedItemSelected || !fromContextMenu )
			{
				if ( DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders( ParentForm ) )
					return;

				selectedItems = new List<TaskItem>( SelectedItems );
			}
			else
			{
				selectedItems = new List<TaskItem>();
				if ( CurrentItem != null )
				{
					selectedItems.Add( CurrentItem );
				}
			}

			if ( selectedItems.Count == 0 )
				return;

			// Occurrences and exceptions are swapped for their parent task, because whole tasks
			// are moved or copied. The index only advances past items that are kept, since
			// RemoveAt shifts the next item into slot i. Example: [occurrence of A, B] becomes
			// [occurrence of A, B, A], then [B, A].
			for ( int i = 0; i < selectedItems.Count; )
			{
				if ( selectedItems[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.Occurrence || selectedItems[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.Exception )
				{
					// Contains stops a parent from being added twice when several of its
					// occurrences are selected. An occurrence whose parent isn't a TaskItem is
					// dropped without a replacement.
					if ( selectedItems[i].ParentItem is TaskItem parent && !selectedItems.Contains( parent ) )
						selectedItems.Add( parent );
					selectedItems.RemoveAt( i );
				}
				else
					++i;
			}

			// The list can be empty here, if every selected item was an occurrence without a
			// TaskItem parent.
			CommonOperations.MoveOrCopyToFolder( this, selectedItems, targetFolder, move );
		}

		private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
		{
			// Passes null as the target folder, unlike the history handlers, which pass the folder
			// the user picked.
			MoveToFolder( null, true );
		}

		private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
		{
			CopyToFolder( null, true );
		}

		private void menuItem_Context_Delete_Click(object sender, EventArgs e)
		{
			// Always a non-permanent delete; the confirmation is skipped when
			// UIUtils.IsFusePressed is true.
			Delete( false, true, noConfirmation: UIUtils.IsFusePressed );
		}

		#endregion

		#region CopyTaskToMailBox()

        /// <summary>
        /// ElementAtOrDefault(1) being non-null means two or more items are selected; all are then
        /// saved, each occurrence mapped to its parent task. With zero or one selected, CurrentItem
        /// (or its parent) is saved. Failing that, the loop saves only the first selected item and
        /// returns.
        /// </summary>
        public void SaveAs(bool fromContextMenu)
        {
            if ( IsFocusedItemSelected || !fromContextMenu )
            {
                if ( DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders( ParentForm ) )
                    return;

                TaskItem item = SelectedItems.ElementAtOrDefault( 1 );
                if ( item != null )
                {
                    CommonOperations.SaveAs( this, SelectedItems.Select( item => ( item.ParentItem as ITask ) ?? item ) );
                }
                else
                {
                    item = CurrentItem;
                    if ( item != null )
                    {
                        CommonOperations.SaveAs( this, item.ParentItem as IScheduleObject ?? item );
                    }
                    else
                    {
                        foreach ( var occurrence in SelectedItems )
                        {
                            CommonOperations.SaveAs( this, occurrence.ParentItem as IScheduleObject ?? occurrence );
                            return;
                        }
                    }
                }
            }
            else
            {
                // From the context menu with an unselected focused row, only the current item, or
                // its parent, is saved.
                TaskItem item = CurrentItem;
                if ( item != null )
                {
                    CommonOperations.SaveAs( this, item.ParentItem as IScheduleObject ?? item );
                }
            }
        }

		#endregion

		#region MarkAsCompleted()

		public void MarkAsCompleted()
		{
			// Loops over a copy, so changes to ActiveItems caused by setting a status cannot break
			// the loop. There is no group-header prompt here.
			foreach ( var taskItem in new List<TaskItem>( ActiveItems ) )
			{
				taskItem.UserStatus = ScheduleStatus.Completed;
			}
		}

		#endregion
	}
}

/*
 * Presents the events of a folder in the shared data grid and drives the grid's four context
 * menus: item, group header, filter and empty list. Most menu actions first pick their target
 * events the same way. With the focused row selected, or with the call coming from outside a menu,
 * they take the whole selection; otherwise they take only the current row. The nested
 * EventItemBehaviour supplies what is specific to events: column layout, cell text and images,
 * sort fields, in-place editing of start and end, new-row templates and swipe actions. The outer
 * control calls back into it through BehaviourHandler, and it reaches back through parentControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Mail;
using MailClient.Printing;
using MailClient.Printing.Event;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.OnlineMeeting;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Event.Query;
using MailClient.Storage.Filter;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.VObject;
using CommonOperations = MailClient.UI.Schedule.CommonOperations;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls
{
    public partial class controlEvents : controlEventsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="controlEvents" /> class.
        /// </summary>
        public controlEvents()
        {
            // The designer code must run first, because every menu item touched below is created
            // there.
            this.InitializeComponent();
            this.menuItem_Context_Accepted.ImageList = MultiResImageResources.Tick;
            this.menuItem_Context_Declined.ImageList = Common.UI.ImageResources.Cross;
            this.menuItem_Context_Tentative.ImageList = MultiResImageResources.Tentative;
            this.menuItem_Context_Completed.ImageList = MultiResImageResources.Completed;
            this.menuItem_Context_InProgress.ImageList = MultiResImageResources.Inprogress;

            // Makes grid cells editable in place, so the value-change, edit-loading and
            // edit-saving hooks of EventItemBehaviour take effect.
            this.Editable = true;
            this.GridStyle = ControlDataGrid.GridStyleFormat.DifferentDataBackground;
            this.NoItemsText = Resources.UI.Controls_base.NoEventsToShow;
            this.DataGrid.AddNewItemText = Resources.UI.Controls_base.AddNewEvent;
            this.DataGrid.ShowSelectFilterHeaderRowInSingleLineView = false;
            this.DataGrid.ShowSelectFilterHeaderRowInMultiLineView = false;
            this.DataGrid.ScrollDownWithNewItems = false;
            // Picks the event column presets; EventItemBehaviour.GetColumnConfig then supplies the
            // concrete column lists.
            this.columnDefaultConfigPair = ColumnDefaultConfigPair.Events;
            // Setting the behaviour also subscribes the grid's foreground-colour and tooltip
            // events in the EventItemBehaviour constructor.
            this.BehaviourHandler = new EventItemBehaviour(this);
            // Both tag menus are bound to this control as an event category group, which lets them
            // read and change the categories of the chosen items.
            this.menuItem_Context_Tag.SetCategoryGroup(this, ItemType.Event, true);
            this.menuItem_GroupHeader_Tag.SetCategoryGroup(this, ItemType.Event, true);
            // Fills the Reminder submenu with one entry per reminder span;
            // menuStripContext_Opening and the DropDownItemClicked handler later read each entry's
            // TimeSpan from its Tag.
            UIUtils.CreateReminderContextMenu(this.menuItem_Context_Reminder);
            this.menuItem_Context_JoinOnlineMeeting.ImageList = MultiResImageResources.OnlineMeeting;
            this.menuItem_Context_ChangeToOnlineMeeting.ImageList = MultiResImageResources.OnlineMeeting;
            this.menuItem_Context_Print.ImageList = MultiResImageResources.Print;
            this.menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            this.menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            this.menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
            this.menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
            this.menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
            this.menuItem_Context_Open.ImageList = MultiResImageResources.Open;
            this.menuItem_Context_Reminder.ImageList = MultiResImageResources.Reminder;
            this.menuItem_Filter_WithAttachments.ImageList = MultiResImageResources.Attachment;
            this.menuItem_Filter_OnlineMeeting.ImageList = MultiResImageResources.OnlineMeeting;
            this.menuItem_Filter_Tag.ImageList = MultiResImageResources.TagOutline;
            this.menuItem_Filter_Private.ImageList = MultiResImageResources.Encrypt;
            this.menuItem_Filter_Recurrent.ImageList = MultiResImageResources.Repeat;
            // SystemEvents.LocaleChanged is static, so this subscription keeps the control
            // reachable until Dispose removes it again.
            SystemEvents.LocaleChanged += this.SystemEvents_LocaleChanged;
            // The folder-history wiring reads Program state, so it is skipped inside the designer.
            if (!UIUtils.DesignMode)
            {
                // Picks from the move history call MoveToFolder with a concrete folder and
                // fromContextMenu true; a plain click on the menu item passes null instead,
                // through menuItem_Context_MoveToFolder_Click.
                Program.MoveToFolderHistory.SetupMenuItemEvents(this.menuItem_Context_MoveToFolder, FolderType.Event, f => this.MoveToFolder(f, true));
                Program.MoveToFolderHistory.SetupMenuItemEvents(this.menuItem_GroupHeader_MoveToFolder, FolderType.Event, f => this.MoveToFolder(f, true));

                Program.CopyToFolderHistory.SetupMenuItemEvents(this.menuItem_Context_CopyToFolder, FolderType.Event, f => this.CopyToFolder(f, true));
                Program.CopyToFolderHistory.SetupMenuItemEvents(this.menuItem_GroupHeader_CopyToFolder, FolderType.Event, f => this.CopyToFolder(f, true));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching here matters because the static event would otherwise keep calling
                // into a disposed control.
                SystemEvents.LocaleChanged -= this.SystemEvents_LocaleChanged;
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs animation of popup in right bottom corner.
        /// </summary>
        public void RunAnimation(string text, bool undo = false)
        {
            // Shows the popup in the bottom-right corner; undo true asks the popup to offer undo,
            // as Delete does for deletions that are not permanent.
            this.eventSavedPopup.RunAnimation(text, undo);
        }

        /// <summary>
        /// Runs animation of popup in right bottom corner.
        /// </summary>
        public void RunAnimation(ControlAnimatedPopUp.AnimationSetup setup)
        {
            this.eventSavedPopup.RunAnimation(setup);
        }

        /// <summary>Gets or sets calendar control.</summary>
        public controlCalendar Calendar { get; set; }

        /// <summary>Gets or sets the folder new.</summary>
        /// <value>The folder new.</value>
        [Browsable(false)]
        public override Folder FolderNew
        {
            get
            {
                // Reading goes straight to the base; only the setter adds behaviour.
                return base.FolderNew;
            }

            set
            {
                base.FolderNew = value;
                // The add-new-item row appears only for a folder that exists, is writable and is
                // physical or a category. For a null folder the null check short-circuits, so the
                // other two properties are never read.
                this.DataGrid.ShowAddItemRow = this.FolderNew != null && !this.FolderNew.IsReadOnly && this.FolderNew.IsPhysicalOrCategory;
            }
        }

        /// <summary>
        /// Re-localises the texts set in the constructor when the application culture changes.
        /// </summary>
        protected override void Application_CultureChanged(object sender, EventArgs e)
        {
            this.NoItemsText = Resources.UI.Controls_base.NoEventsToShow;
            this.DataGrid.AddNewItemText = Resources.UI.Controls_base.AddNewEvent;
            base.Application_CultureChanged(sender, e);
            // The reminder entries carry localised labels, so the submenu is cleared and rebuilt
            // from scratch rather than renamed.
            this.menuItem_Context_Reminder.DropDownItems.Clear();
            UIUtils.CreateReminderContextMenu(this.menuItem_Context_Reminder);
        }

        protected void SystemEvents_LocaleChanged(object sender, EventArgs e)
        {
            // A repaint is enough here, because the date and time cells are formatted when they
            // are drawn.
            this.DataGrid.Invalidate();
        }

        /// <summary>
        /// Works out which events to delete, then hands off to the private overload.
        /// </summary>
        public override void Delete(bool permanently, bool fromContextMenu, bool noConfirmation)
        {
            IList<EventItem> selectedEvents;
            // Right-clicking a row that is not selected deletes only that row. A keyboard or
            // toolbar call, or a click on a selected row, deletes the whole selection.
            if (this.IsFocusedItemSelected || !fromContextMenu)
            {
                // When selected group headers pull their rows into the selection, the parent form
                // may refuse the change, and then nothing is deleted. With noConfirmation set, the
                // short-circuit skips asking the form altogether.
                if (this.DataGrid.SelectRowsOfSelectedGroupHeaders() && !noConfirmation && !this.ParentForm.AllowSelectionChangesBySelectedGroupHeaders())
                {
                    return;
                }

                // The selection is copied so that later changes to the grid's selection during the
                // delete cannot alter the list being processed.
                selectedEvents = new List<EventItem>(this.SelectedItems);
            }
            else
            {
                selectedEvents = new List<EventItem>();
                // With no current row the list stays empty, and the private overload returns at
                // once.
                if (this.CurrentItem != null)
                {
                    selectedEvents.Add(this.CurrentItem);
                }
            }

            this.Delete(selectedEvents, permanently, noConfirmation);
        }

        private void Delete(IEnumerable<EventItem> selectedEvents, bool permanently, bool noConfirmation)
        {
            // An empty set returns before the wait cursor is set, so no cursor change or popup
            // happens.
            if (selectedEvents.Count() == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // DeleteItemsWithUndo returns flags. The popup text depends on which flag is set,
                // and undo is offered only when the delete was not permanent.
                var result = UIUtils.DeleteItemsWithUndo(selectedEvents, permanently, noConfirmation, this.ParentForm);

                // ItemsDeleted is tested first, so a result carrying both flags shows the general
                // deleted text instead of the occurrence text.
                if ((result & UIUtils.DeleteItemsResult.ItemsDeleted) != 0)
                {
                    this.eventSavedPopup.RunAnimation(Resources.UI.Controls_base.EventDeleted, !permanently);
                }
                else if ((result & UIUtils.DeleteItemsResult.OccurrenceChanged) != 0)
                {
                    this.eventSavedPopup.RunAnimation(Resources.UI.Controls_base.OccurrenceDeleted, !permanently);
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // Failures raised through reflection arrive wrapped; only a wrapped
                // OperationException is shown as a warning, and any other inner exception is
                // rethrown unchanged.
                if (ex.InnerException is OperationException opEx)
                {
                    MessageBox.Show(opEx.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    throw;
                }
            }

            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Uses the same selection rule as Delete, then prints through the private overload.
        /// </summary>
        public void Print(bool fromContextMenu, bool printPreview)
        {
            List<IEvent> items;
            if (this.IsFocusedItemSelected || !fromContextMenu)
            {
                // Cast is needed because SelectedItems yields EventItem while the printer takes
                // IEvent.
                items = new List<IEvent>(this.SelectedItems.Cast<IEvent>());
            }
            else
            {
                items = new List<IEvent>();
                if (this.CurrentItem != null)
                {
                    items.Add(this.CurrentItem);
                }
            }

            this.Print(items, printPreview);
        }

        private void Print(List<IEvent> items, bool printPreview)
        {
            // The print layout depends on the number of items. Exactly one event gets
            // EventDetailView; zero, two or more get EventTableView, so printing three events
            // gives a table.
            EventPrinter.PrintMultiple(
                this,
                this.Calendar,
                items,
                items.Count != 1 ? (PrintView<IEvent>)new EventTableView() : new EventDetailView(),
                printPreview);
        }

        /// <summary>
        /// Copies every row of the grid's data source, not only the selection, sizing the list to
        /// the source count up front.
        /// </summary>
        public void PrintAll(bool printPreview)
        {
            List<IEvent> items = new List<IEvent>(this.DataGrid.DataSource.Count);
            foreach (IEvent item in this.DataGrid.DataSource)
            {
                items.Add(item);
            }

            this.Print(items, printPreview);
        }

        public bool CanPrint
        {
            // True as soon as one selected item exists; the predicate accepts everything, so this
            // is Any() and stops after the first item.
            get { return this.SelectedItems.Any(x => true); }
        }

        public bool CanPrintAll
        {
            // False for a missing data source as well as an empty one.
            get { return this.DataGrid.DataSource != null && this.DataGrid.DataSource.Count > 0; }
        }

        public void Open(bool fromContextMenu)
        {
            // From a menu the active items are opened; otherwise the selection is opened, as for a
            // double-click routed through EventItemBehaviour.OnOpen.
            UIUtils.OpenMultipleItems(this.ParentForm, new List<EventItem>(fromContextMenu ? this.ActiveItems : this.SelectedItems));
        }

        /// <summary>Returns default sort order of given column.</summary>
        /// <param name="columnName">Column name.</param>
        /// <returns>Returns Descending for the recurring, attachment, reminder and online meeting columns, otherwise the base order.</returns>
        protected override SortOrder GetDefaultSortOrder(string columnName)
        {
            // The four flag-like columns sort descending by default, so rows that have the feature
            // come first when the column is first clicked.
            if (columnName == EventItemBehaviour.RecurringColumnName
                || columnName == EventItemBehaviour.AttachmentColumnName
                || columnName == EventItemBehaviour.ReminderColumnName
                || columnName == EventItemBehaviour.OnlineMeetingColumnName)
            {
                return SortOrder.Descending;
            }
            else
            {
                return base.GetDefaultSortOrder(columnName);
            }
        }

        protected override EventItem FolderColumnsLastItem
        {
            get
            {
                // Reads the last active event stored with the folder's column state, or null when
                // no column state is loaded.
                return this.FolderColumns == null ? null : this.FolderColumns.LastActiveEvent;
            }

            set
            {
                // Without column state the value is dropped silently instead of throwing.
                if (this.FolderColumns != null)
                {
                    this.FolderColumns.LastActiveEvent = value;
                }
            }
        }

        protected override bool FolderColumnsEnsureVisible
        {
            get
            {
                // False when no column state is loaded.
                return this.FolderColumns != null && this.FolderColumns.LastEventEnsureVisible;
            }

            set
            {
                if (this.FolderColumns != null)
                {
                    this.FolderColumns.LastEventEnsureVisible = value;
                }
            }
        }

        private void newEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // false asks for a timed event; the all-day handler below passes true.
            UIUtils.ShowNewEvent(false, UIUtils.FindMainForm(this));
        }

        private void newAllDayEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UIUtils.ShowNewEvent(true, UIUtils.FindMainForm(this));
        }

        private void menuItem_Context_Open_Click(object sender, EventArgs e)
        {
            this.Open(true);
        }

        private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
        {
            this.SaveAs(true);
        }

        public void MoveToFolder(Folder targetFolder, bool fromContextMenu)
        {
            // The three arguments are forwarded unchanged, with the second (move) set to true;
            // CopyToFolder passes false.
            this.MoveOrCopyToFolder(targetFolder, true, fromContextMenu);
        }

        public void CopyToFolder(Folder targetFolder, bool fromContextMenu)
        {
            this.MoveOrCopyToFolder(targetFolder, false, fromContextMenu);
        }

        private void MoveOrCopyToFolder(Folder targetFolder, bool move, bool fromContextMenu)
        {
            IList<EventItem> selectedEvents;
            if (this.IsFocusedItemSelected || !fromContextMenu)
            {
                // Same group-header guard as in Delete, but without a noConfirmation bypass, so
                // the parent form is always asked.
                if (this.DataGrid.SelectRowsOfSelectedGroupHeaders() && !this.ParentForm.AllowSelectionChangesBySelectedGroupHeaders())
                {
                    return;
                }

                selectedEvents = new List<EventItem>(this.SelectedItems);
            }
            else
            {
                selectedEvents = new List<EventItem>();
                if (this.CurrentItem != null)
                {
                    selectedEvents.Add(this.CurrentItem);
                }
            }

            // Nothing selected and no current row means no operation at all, so the target folder
            // is never used.
            if (selectedEvents.Count == 0)
            {
                return;
            }

            // targetFolder may be null when the call comes from a plain menu click; it is passed
            // through unchanged.
            CommonOperations.MoveOrCopyToFolder(this, selectedEvents, targetFolder, move);
        }

        private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
        {
            this.MoveToFolder(null, true);
        }

        private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
        {
            this.CopyToFolder(null, true);
        }

        private void menuItem_Context_Delete_Click(object sender, EventArgs e)
        {
            // UIUtils.IsFusePressed decides whether the confirmation step is skipped; the delete
            // itself is never permanent from this item.
            this.Delete(false, true, UIUtils.IsFusePressed);
        }

        /// <summary>
        /// Saves to a file, saving the parent series in place of any occurrence that has one.
        /// </summary>
        public void SaveAs(bool fromContextMenu)
        {
            if (this.IsFocusedItemSelected || !fromContextMenu)
            {
                // Same group-header guard as in MoveOrCopyToFolder.
                if (this.DataGrid.SelectRowsOfSelectedGroupHeaders() && !this.ParentForm.AllowSelectionChangesBySelectedGroupHeaders())
                {
                    return;
                }

                // A non-null second element means at least two items are selected, which selects
                // the batch path without counting the whole selection.
                if (this.SelectedItems.ElementAtOrDefault(1) != null)
                {
                    CommonOperations.SaveAs(
                        this,
                        this.SelectedItems.Select(item =>
                        {
                            // Occurrences whose parent is an IEvent are replaced by that parent,
                            // so saving two occurrences of one series passes the series twice.
                            var potentialEventRecurringItem = item.ParentItem as IEvent;
                            return potentialEventRecurringItem ?? (IEvent)item;
                        }));
                }
                else
                {
                    // With one or no selected item the current row is preferred.
                    var item = this.CurrentItem;
                    if (item != null)
                    {
                        CommonOperations.SaveAs(this, item.ParentItem as IScheduleObject ?? item);
                    }
                    else
                    {
                        // Without a current row the first selected item, if any, is used, and the
                        // loop stops after it.
                        foreach (var selectedItem in this.SelectedItems)
                        {
                            CommonOperations.SaveAs(this, selectedItem.ParentItem as IScheduleObject ?? selectedItem);

                            // there is only one item selected
                            break;
                        }
                    }
                }
            }
            else
            {
                var item = this.CurrentItem;
                if (item != null)
                {
                    // A right-clicked row that is not selected is saved on its own, again as its
                    // parent series if it has one.
                    CommonOperations.SaveAs(this, item.ParentItem as IScheduleObject ?? item);
                }
            }
        }

        private void menuItem_Context_ShowAsICalendar_Click(object sender, EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                // The iCalendar view shows the parent schedule object when there is one, so an
                // occurrence opens the text of its whole series.
                formSource.CreateICalendarView(this.CurrentItem.ParentItem as IScheduleObject ?? this.CurrentItem).Show();
            }
        }

        private void menuItem_Context_Properties_Click(object sender, EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                // Occurrences show their own properties. Other items show their parent when it is
                // a schedule object, and themselves otherwise.
                using (FormItemProperties propWindow = new FormItemProperties(
                        this.CurrentItem.Type == RecurringItemType.Occurence ? this.CurrentItem : this.CurrentItem.ParentItem as IScheduleObject ?? this.CurrentItem))
                {
                    propWindow.ShowDialog(this);
                }
            }
        }

        private void menuItem_Context_Print_Click(object sender, EventArgs e)
        {
            // The Print item prints every row of the list, and true opens the preview first.
            this.PrintAll(true);
        }

        private void menuItem_Context_PrintSelected_Click(object sender, EventArgs e)
        {
            // Prints the chosen rows with the context-menu selection rule, and with preview.
            this.Print(true, true);
        }

        /// <summary>
        /// Runs after the base effect and may only override it, when schedule items are dragged
        /// within the list.
        /// </summary>
        protected override void UpdateDragDropEffect(DragEventArgs e)
        {
            base.UpdateDragDropEffect(e);

            // KeyState bit 8 is the Ctrl key in WinForms; while Ctrl is held the base effect is
            // left as it is.
            if (ScheduleDataObject.IsScheduleDataObject(e.Data) && (e.KeyState & 8) == 0)
            {
                var isFromAnotherParentItem = true;
                object preferredType = null;

                // The flag stays true only when every dragged EventItem already belongs to
                // FolderNew; one event from another folder clears it and leaves the base effect.
                // Objects that are not EventItem are ignored.
                foreach (var obj in ScheduleDataObject.GetScheduleObjects(e.Data))
                {
                    if (obj is EventItem)
                    {
                        if (preferredType == null)
                        {
                            preferredType = obj;
                        }

                        if (((obj as EventItem).Folder) != this.FolderNew)
                        {
                            isFromAnotherParentItem = false;
                            break;
                        }
                    }
                }

                if (isFromAnotherParentItem)
                {
                    // Dragging within the list only makes sense when the grid is sorted and
                    // grouped, because dropping onto a group assigns that group's value.
                    if (this.DataGrid.SortColumnIndex >= 0 && this.DataGrid.UseGroups)
                    {
                        // Only Location, Flag and Category groups accept a move. For example,
                        // events dragged onto a list grouped by Start get None.
                        if (this.DataGrid.SortColumn.Name == LocationColumnName ||
                            this.DataGrid.SortColumn.Name == "Flag" ||
                            this.DataGrid.SortColumn.Name == "Category")
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// Applies a drop within the list by copying the grouping value of the row under the cursor
        /// onto the dragged items.
        /// </summary>
        private void controlEvents_DragDrop(object sender, DragEventArgs e)
        {
            // Same Ctrl test and same-folder test as in UpdateDragDropEffect, so drops with Ctrl
            // held are not handled here.
            if (ScheduleDataObject.IsScheduleDataObject(e.Data) && (e.KeyState & 8) == 0)
            {
                var isFromAnotherParentItem = true;
                object preferredType = null;

                foreach (var obj in ScheduleDataObject.GetScheduleObjects(e.Data))
                {
                    if (obj is EventItem)
                    {
                        if (preferredType == null)
                        {
                            preferredType = obj;
                        }

                        if (((obj as EventItem).Folder) != this.FolderNew)
                        {
                            isFromAnotherParentItem = false;
                            break;
                        }
                    }
                }

                if (isFromAnotherParentItem && this.DataGrid.UseGroups)
                {
                    // The drop point arrives in screen coordinates and is converted to grid client
                    // coordinates before the row lookup. A drop on empty space gives null and
                    // nothing changes.
                    var item = (EventItem)this.DataGrid.GetItem(this.DataGrid.PointToClient(new Point(e.X, e.Y)), true);
                    if (item != null)
                    {
                        // With Location grouping, each dragged event takes the location of the
                        // target row, one property set per event.
                        if (this.DataGrid.SortColumn.Name == LocationColumnName)
                        {
                            foreach (var obj in ScheduleDataObject.GetScheduleObjects(e.Data))
                            {
                                EventItem eventItem = obj as EventItem;
                                if (eventItem != null)
                                {
                                    (eventItem as EventItem).Location = (item as EventItem).Location;
                                }
                            }
                        }
                        else if (this.DataGrid.SortColumn.Name == "Category")
                        {
                            // EventItems are gathered and given the target's categories in one
                            // SetCategories call. Other dragged objects have the target's category
                            // names added to the ones they already carry.
                            var toSet = new List<ICategorizableItem>();
                            foreach (var obj in ScheduleDataObject.GetScheduleObjects(e.Data))
                            {
                                EventItem eventItem = obj as EventItem;
                                if (eventItem != null)
                                {
                                    toSet.Add(eventItem);
                                }
                                else
                                {
                                    (obj as ICategorizableItem).CategoryNames.UnionWith(item.CategoryNames);
                                }
                            }

                            if (toSet.Count > 0)
                            {
                                MailClient.UI.Categories.CommonOperations.SetCategories(toSet, item.CategoryNames);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the item menu and the group header menu, and run before each opening, so every
        /// visibility and check state below reflects the items at that moment.
        /// </summary>
        private void menuStripContext_Opening(object sender, CancelEventArgs e)
        {
            // Collects the distinct scheduling accounts of the target items; ShowAs is offered
            // only when exactly one is found.
            var attendeeAccounts = new HashSet<ISchedulingAccount>();
            var forceSelectLimit = false;
            var disableAll = false;

            this.menuItem_Context_Tag.RefreshState();
            this.menuItem_GroupHeader_Tag.RefreshState();
            // The attendee reply items (Accepted, Declined, Tentative, Completed, In progress) and
            // their separator are updated from ActiveItems by CommonOperations.
            CommonOperations.ContextMenuAttendeeUpdateState(
                    this.ActiveItems,
                    this.menuItem_Context_Accepted,
                    this.menuItem_Context_Declined,
                    this.menuItem_Context_Tentative,
                    this.menuItem_Context_Completed,
                    this.menuItem_Context_InProgress,
                    this.menuItem_Context_SeparatorStatus);
            if (this.CurrentItem != null)
            {
                // Each reminder entry whose Tag holds a TimeSpan is checked when it equals the
                // current event's reminder advance; entries without a TimeSpan tag keep their
                // state.
                foreach (ToolStripMenuItem item in this.menuItem_Context_Reminder.DropDownItems)
                {
                    if (item.Tag is TimeSpan reminderTimeSpan)
                    {
                        item.Checked = this.CurrentItem.ReminderAdvance.Equals(reminderTimeSpan);
                    }
                }

                // The role decides which reply, privacy and online-meeting items fit. Owner and
                // attendee are read separately, each by calling GetScheduleUserRole.
                bool isCurrentEventParent = this.CurrentItem.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Owner;
                bool isCurrentEventAttendee = this.CurrentItem.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Attendee;
                bool isCurrentEventCommitee = this.CurrentItem.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Owner;
                bool isInReadOnlyFolder = this.CurrentItem.Folder.IsReadOnly;
                this.menuItem_Context_SendEmail.Visible = isCurrentEventAttendee && !isInReadOnlyFolder;
                this.menuItem_Context_Reply.Visible = isCurrentEventParent;
                this.menuItem_Context_ReplyAll.Visible = isCurrentEventParent;
                this.menuItem_Context_Forward.Visible = true;
                // Forward stays visible even when the event cannot be forwarded as mail. Only its
                // plain Forward subentry hides, and a click on the parent then forwards as
                // iCalendar.
                this.menuItem_Context_Forward_Forward.Visible = this.CurrentItem.CanForward();
                this.separator_ReplyForward.Visible = !disableAll;

                // The Private check mirrors the current event's class, and
                // menuItem_Context_Private_Click toggles from this state.
                this.menuItem_Context_Private.Checked = this.CurrentItem.Class.Class == StandardScheduleClass.Private;
                this.menuItem_Context_Private.Visible = !isCurrentEventCommitee && !isInReadOnlyFolder;
                this.menuItem_Context_InviteAttendees.Visible = !isCurrentEventCommitee && !isInReadOnlyFolder;

                // Send email is enabled when the active items have at least one attendee in total,
                // counting over all of them and not just the current row.
                this.menuItem_Context_SendEmail.Enabled = this.ActiveItems.Sum(i => i.Attendees.Count) > 0;
                this.menuItem_Context_Reply.Enabled = isCurrentEventParent && this.CurrentItem.OrganizerAddress != null;
                // Reply all needs someone to address: an organizer address or at least one
                // attendee.
                this.menuItem_Context_ReplyAll.Enabled = this.CurrentItem.OrganizerAddress != null || this.CurrentItem.Attendees.Any();
                this.menuItem_Context_ChangeToOnlineMeeting.Visible = !isCurrentEventParent && !this.CurrentItem.IsOnlineMeeting && !isInReadOnlyFolder;
                this.menuItem_Context_JoinOnlineMeeting.Visible = this.CurrentItem.IsOnlineMeeting;
                this.separator_OnlineMeeting.Visible = (this.menuItem_Context_ChangeToOnlineMeeting.Visible || this.menuItem_Context_JoinOnlineMeeting.Visible) && !disableAll;

                this.menuItem_Context_ShowAs.Visible = true;
                // Exactly one of the four ShowAs entries is checked, matching the current event's
                // transparency; other transparency values leave all four unchecked.
                this.menuItem_Context_ShowAs_Free.Checked = this.CurrentItem.Transparency == ScheduleTransparency.Transparent;
                this.menuItem_Context_ShowAs_Tentative.Checked = this.CurrentItem.Transparency == ScheduleTransparency.Tentative;
                this.menuItem_Context_ShowAs_OutOfOffice.Checked = this.CurrentItem.Transparency == ScheduleTransparency.OutOfOffice;
                this.menuItem_Context_ShowAs_Busy.Checked = this.CurrentItem.Transparency == ScheduleTransparency.Opaque;

                if (!isCurrentEventParent && !this.CurrentItem.IsOnlineMeeting && !isInReadOnlyFolder)
                {
                    // The provider list is rebuilt on every opening, so providers configured since
                    // the last opening appear. An empty list makes the parent item's click open
                    // the provider settings.
                    this.menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Clear();
                    foreach (var provider in CommonOperations.GetOnlineMeetingProvidersForFolder(this.CurrentItem.Folder))
                    {
                        // Each provider is a key and value pair: the value is the menu text, and
                        // the key is passed on to ScheduleOnlineMeeting.
                        var item = new ToolStripMenuItem(provider.Value);
                        item.Click += (s, a) =>
                        {
                            // CurrentItem is read again when the entry is clicked. BeginUpdate and
                            // EndUpdate bracket the change so the meeting details are applied as
                            // one update.
                            this.CurrentItem.BeginUpdate();
                            CommonOperations.ScheduleOnlineMeeting(this.CurrentItem, this.CurrentItem.Folder, provider.Key, new OnlineMeetingOptions());
                            this.CurrentItem.EndUpdate();
                        };

                        this.menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Add(item);
                    }
                }

                // The current event's account counts as the only account in this branch.
                if (this.CurrentItem.Folder.Account is ISchedulingAccount schedulingAccount && !attendeeAccounts.Contains(schedulingAccount))
                {
                    attendeeAccounts.Add(schedulingAccount);
                }

                disableAll |= this.CurrentItem.Folder.IsReadOnly;
            }
            else
            {
                // Without a current row every entry tied to one event is hidden, and only bulk
                // actions remain.
                this.menuItem_Context_ShowAs.Visible = false;
                this.separator_OnlineMeeting.Visible = false;
                this.menuItem_Context_ChangeToOnlineMeeting.Visible = false;
                this.menuItem_Context_JoinOnlineMeeting.Visible = false;

                this.menuItem_Context_SendEmail.Visible = this.menuItem_Context_Reply.Visible = this.menuItem_Context_ReplyAll.Visible = this.menuItem_Context_Forward.Visible = false;
                this.separator_ReplyForward.Visible = false;

                this.menuItem_Context_Private.Visible = false;
                this.menuItem_Context_InviteAttendees.Visible = false;

                int i = 0;
                // Walks the selection to collect accounts and the read-only state, stopping at the
                // thousandth item so huge selections stay fast.
                foreach (var item in this.SelectedItems)
                {
                    i++;
                    if (item.Folder.Account is ISchedulingAccount schedulingAccount && !attendeeAccounts.Contains(schedulingAccount))
                    {
                        attendeeAccounts.Add(schedulingAccount);
                    }

                    // Reaching 1000 selected items sets forceSelectLimit and stops the loop; the
                    // Tag item is then hidden below.
                    if (i == 1000)
                    {
                        forceSelectLimit = true;
                        break;
                    }

                    disableAll |= item.Folder.IsReadOnly;
                }
            }

            // Tagging is offered when the selection is under the limit, no collected account
            // reports categories as unsupported, and no item is read-only.
            this.menuItem_Context_Tag.Visible = (!forceSelectLimit) && !attendeeAccounts.Any(a => a.UnsupportedEventFields.HasFlag(UnsupportedFields.Categories)) && !disableAll;
            // Reminder, Delete and Move are all hidden when any target item lives in a read-only
            // folder.
            this.menuItem_Context_Reminder.Visible = this.menuItem_Context_Delete.Visible = this.menuItem_Context_MoveToFolder.Visible = !disableAll;
            if (attendeeAccounts.Count == 1)
            {
                this.menuItem_Context_ShowAs.Visible = true;

                // A null account list and a null transparency list both become an empty list, and
                // an empty list means no restriction.
                List<ScheduleTransparency> supportedTransparency = attendeeAccounts.First()?.SupportedTransparency?.ToList() ?? new List<ScheduleTransparency>();
                // For example, an account supporting only Opaque and Transparent shows Busy and
                // Free and hides Out of office and Tentative.
                this.menuItem_Context_ShowAs_Busy.Visible = supportedTransparency.Count == 0 || supportedTransparency.Contains(ScheduleTransparency.Opaque);
                this.menuItem_Context_ShowAs_Free.Visible = supportedTransparency.Count == 0 || supportedTransparency.Contains(ScheduleTransparency.Transparent);
                this.menuItem_Context_ShowAs_OutOfOffice.Visible = supportedTransparency.Count == 0 || supportedTransparency.Contains(ScheduleTransparency.OutOfOffice);
                this.menuItem_Context_ShowAs_Tentative.Visible = supportedTransparency.Count == 0 || supportedTransparency.Contains(ScheduleTransparency.Tentative);
            }
            else
            {
                // With no account or with several accounts the ShowAs submenu is hidden, even
                // though the current-row branch showed it above.
                this.menuItem_Context_ShowAs.Visible = false;
            }
        }

        private void menuItem_GroupHeader_CollapseAll_Click(object sender, EventArgs e)
        {
            this.DataGrid.CollapseAll();
            // Scrolls so the current row stays on screen after the group layout changes.
            this.DataGrid.EnsureVisible();
        }

        private void menuItem_GroupHeader_ExpandAll_Click(object sender, EventArgs e)
        {
            this.DataGrid.ExpandAll();
            this.DataGrid.EnsureVisible();
        }

        private void menuItem_Context_Export_ExportToCSV_Click(object sender, EventArgs e)
        {
            // The context menu and the group header menu both export through ExportWithGUI with
            // the same true flag, so the two CSV handlers behave alike.
            base.ExportWithGUI(ControlDataGrid.ExportFormat.CSV, true);
        }

        private void menuItem_Context_Export_ExportToHTML_Click(object sender, EventArgs e)
        {
            base.ExportWithGUI(ControlDataGrid.ExportFormat.HTML, true);
        }

        private void toolStripGroupMenuItemExportToCSV_Click(object sender, EventArgs e)
        {
            base.ExportWithGUI(ControlDataGrid.ExportFormat.CSV, true);
        }

        private void toolStripGroupMenuItemExportToHTML_Click(object sender, EventArgs e)
        {
            base.ExportWithGUI(ControlDataGrid.ExportFormat.HTML, true);
        }

        private void menuStripNoData_Opening(object sender, CancelEventArgs e)
        {
            // Creating an event needs a target folder, so both entries are disabled while no
            // folder is shown.
            this.menuItem_NoData_NewEvent.Enabled = this.FolderNew != null;
            this.menuItem_NoData_NewAllDayEvent.Enabled = this.FolderNew != null;
        }

        private void menuItem_Context_Accepted_Click(object sender, EventArgs e)
        {
            // Clicking the status that is already checked does nothing, so the same reply is not
            // set twice; the other four status handlers follow the same rule.
            if (this.menuItem_Context_Accepted.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState<EventItem>(this.ActiveItems, StandardAttendeePartStatus.Accepted);
            }
        }

        private void menuItem_Context_Declined_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Context_Declined.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState<EventItem>(this.ActiveItems, StandardAttendeePartStatus.Declined);
            }
        }

        private void menuItem_Context_Tentative_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Context_Tentative.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState<EventItem>(this.ActiveItems, StandardAttendeePartStatus.Tentative);
            }
        }

        private void menuItem_Context_Completed_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Context_Completed.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState<EventItem>(this.ActiveItems, StandardAttendeePartStatus.Completed);
            }
        }

        private void menuItem_Context_InProgress_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Context_InProgress.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState<EventItem>(this.ActiveItems, StandardAttendeePartStatus.InProgress);
            }
        }

        private void menuItem_Context_Reminder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            TimeSpan reminderSpan;
            // Entries without a TimeSpan tag, and a null clicked item, are ignored.
            if (e.ClickedItem?.Tag is TimeSpan timeSpanTag)
            {
                reminderSpan = timeSpanTag;
                // The active items are copied to a list before each event's reminder advance is
                // set.
                foreach (var item in this.ActiveItems.ToList())
                {
                    item.ReminderAdvance = reminderSpan;
                }
            }
        }

        /// <summary>
        /// Returns the mail account bound to the single account shared by all active items, or
        /// null.
        /// </summary>
        private MailAccount GetMailAccount()
        {
            var accounts = this.ActiveItems.GroupBy(i => i.Folder?.Account);
            // For example, two events of one account give one group and that account's mail
            // binding; events from two accounts, or no events, give null.
            if (accounts.Count() != 1)
            {
                return null;
            }

            return accounts.First().Key.GetBindingAccount<MailAccount>();
        }

        private MailAddress GetMailAddressFromUri(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            string rawAddress = uri.OriginalString;
            MailAddress resultAddress;
            // Only text beginning with mailto: is accepted. The seven-character prefix is cut off
            // and the rest is parsed as a display-form address; any other scheme, or text that
            // fails to parse, yields null.
            if (rawAddress.StartsWith("mailto:") && MailAddress.TryCreateFromDisplay(rawAddress.Substring(7), out resultAddress))
            {
                return resultAddress;
            }

            return null;
        }

        private MailAddress GetAttendeeMailAddress(MailClient.Schedule.Attendee.Attendee attendee)
        {
            Uri attendeeUri = attendee.AttendeeAddress;
            return this.GetMailAddressFromUri(attendeeUri);
        }

        private void menuItem_Context_SendEmail_Click(object sender, System.EventArgs e)
        {
            var attendees = new List<MailClient.Schedule.Attendee.Attendee>();
            foreach (var entry in this.ActiveItems)
            {
                attendees.AddRange(entry.Attendees);
            }

            // Attendees of all active items are pooled, those without a usable mail address are
            // dropped, and duplicates are removed before the compose window opens.
            formSendMail.CreateNew(attendees.Select(this.GetAttendeeMailAddress).Where(m => m != null).Cast<MailAddress>().Distinct(), string.Empty, string.Empty, this.GetMailAccount()).Show();
        }

        private void menuItem_Context_Reply_Click(object sender, System.EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                // The subject is built from the event summary using the user's reply-subject
                // settings.
                string subject = BaseTextHelpers.GenerateReplySubject(this.CurrentItem.Summary, Program.Settings.SubjectRepliesStyleOptions);
                var orgAddress = this.GetMailAddressFromUri(this.CurrentItem.OrganizerAddress);
                if (orgAddress != null)
                {
                    formSendMail.CreateNew(orgAddress, subject, string.Empty, this.CurrentItem.GetMailAccount()).Show();
                }
                else
                {
                    // Without an organizer address a blank message opens on the event's mail
                    // account, and the computed subject is not used.
                    formSendMail.CreateNew(string.Empty, this.CurrentItem.GetMailAccount()).Show();
                }
            }
        }

        private void menuItem_Context_ReplyAll_Click(object sender, System.EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                string subject = BaseTextHelpers.GenerateReplySubject(this.CurrentItem.Summary, Program.Settings.SubjectRepliesStyleOptions);
                // The organizer comes first and may be null; the null filter below drops it
                // together with any unparsable attendee.
                List<MailAddress> attendees = new List<MailAddress> { this.GetMailAddressFromUri(this.CurrentItem.OrganizerAddress) };
                attendees.AddRange(this.CurrentItem.Attendees.Select(this.GetAttendeeMailAddress));
                formSendMail.CreateNew(attendees.Where(a => a != null).Cast<MailAddress>().Distinct(), subject, string.Empty, this.CurrentItem.GetMailAccount()).Show();
            }
        }

        private void menuItem_Context_Forward_Click(object sender, System.EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                // Events that can be forwarded as mail open a forward message. The others fall
                // back to sending an iCalendar attachment, the same as choosing the iCal entry.
                if (this.CurrentItem.CanForward())
                {
                    var cmp = formSendMail.CreateForwardFromEvent(this.ParentForm, this.CurrentItem, false);
                    // The composer is the second element of the returned pair and may be null, in
                    // which case nothing opens.
                    cmp.Item2?.Show();
                }
                else
                {
                    this.menuItem_Context_ForwardAsiCal_Click(sender, e);
                }
            }
        }

        private void menuItem_Context_ForwardAsiCal_Click(object sender, System.EventArgs e)
        {
            // A single item fills in a forward subject and its description. Several items, or
            // none, are sent with an empty subject and body.
            if (this.ActiveItems.Count() == 1)
            {
                var item = this.ActiveItems.First();
                string subject = BaseTextHelpers.GenerateForwardSubject(item.Summary, Program.Settings.SubjectForwardsStyleOptions);
                CommonOperations.ForwardAsiCal(new List<IScheduleObject>(this.ActiveItems), subject, item.Description, this.GetMailAccount());
            }
            else
            {
                CommonOperations.ForwardAsiCal(new List<IScheduleObject>(this.ActiveItems), string.Empty, string.Empty, this.GetMailAccount());
            }
        }

        private void menuItem_Context_ChangeToOnlineMeeting_Click(object sender, EventArgs e)
        {
            // Clicking the parent item only acts when no provider entries were built; it then
            // opens the online meeting provider settings.
            if (this.menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Count == 0)
            {
                UIUtils.OpenOnlineMeetingProvidersSettings(true);
            }
        }

        private void menuItem_Context_JoinOnlineMeeting_Click(object sender, EventArgs e)
        {
            if (this.CurrentItem != null && this.CurrentItem.IsOnlineMeeting && this.CurrentItem.OnlineMeetingUri != null)
            {
                UIUtils.OpenUrl(this.CurrentItem.OnlineMeetingUri);
            }
        }

        private void menuItem_Context_Private_Click(object sender, EventArgs e)
        {
            // Every selected item gets the same new class, based on the check state set from the
            // current event when the menu opened: checked makes them not private, unchecked makes
            // them private.
            if (this.SelectedItems.Any())
            {
                try
                {
                    foreach (var item in this.SelectedItems)
                    {
                        item.Class = new ScheduleClass(this.menuItem_Context_Private.Checked ? StandardScheduleClass.None : StandardScheduleClass.Private);
                    }
                }
                catch (OperationException ex)
                {
                    // An OperationException ends the loop at the failing item, so items handled
                    // before it keep their new class.
                    MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void menuItem_Context_InviteAttendees_Click(object sender, EventArgs e)
        {
            if (this.CurrentItem != null)
            {
                // Opens the event form with focus on scheduling, where attendees are added.
                formEvent.ShowEventForm(this.CurrentItem, formEvent.InitialFocus.Scheduling, null, null);
            }
        }

        private void menuItem_Context_ShowAs_Free_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the current row changes, not the whole selection; the other ShowAs handlers
                // work the same way.
                if (this.CurrentItem != null)
                {
                    this.CurrentItem.Transparency = ScheduleTransparency.Transparent;
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menuItem_Context_ShowAs_Tentative_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentItem != null)
                {
                    this.CurrentItem.Transparency = ScheduleTransparency.Tentative;
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menuItem_Context_ShowAs_Busy_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentItem != null)
                {
                    this.CurrentItem.Transparency = ScheduleTransparency.Opaque;
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menuItem_Context_ShowAs_OutOfOffice_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.CurrentItem != null)
                {
                    this.CurrentItem.Transparency = ScheduleTransparency.OutOfOffice;
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menuStripFilterContext_Opening(object sender, CancelEventArgs e)
        {
            // The shared base logic prepares the filter menu, and this lambda tells it how to
            // build an event view for a folder.
            this.OnMenuStripFilterContext_Opening(this.menuStripFilterContext, this.menuItem_Filter_Tag, (folder, ct) => folder.CreateEventView(this, ct));
        }

        private void menuItem_Filter_WithAttachments_Click(object sender, EventArgs e)
        {
            // Each filter item toggles: clicking the active filter dismisses it, and clicking
            // another first clears all filter checks, so only one filter is active at a time.
            if (this.menuItem_Filter_WithAttachments.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_WithAttachments.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.HasAttachments);
                // The filter's display text is taken from the clicked menu item.
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_Recurrent_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Filter_Recurrent.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_Recurrent.Checked = true;
                // Only series-defining items match; single events and single occurrences do not.
                var query = new RecurringItemTypeQuery(RecurringItemType.Recurring);
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_Private_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Filter_Private.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_Private.Checked = true;
                var query = new ScheduleClassQuery(new ScheduleClass(StandardScheduleClass.Private));
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_OnlineMeeting_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Filter_OnlineMeeting.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_OnlineMeeting.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.OnlineMeeting);
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_Participants_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Filter_Participants.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_Participants.Checked = true;
                var query = new HasAttendeesQuery();
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_NoParticipant_Click(object sender, EventArgs e)
        {
            if (this.menuItem_Filter_NoParticipant.Checked)
            {
                this.DismissFilter();
            }
            else
            {
                this.ResetFilterContextChecked();
                this.menuItem_Filter_NoParticipant.Checked = true;
                // Negates the attendee query, so exactly the events without attendees match; it is
                // the complement of the Participants filter.
                var query = new NotQuery(new HasAttendeesQuery());
                this.ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        private void menuItem_Filter_Tag_CategoriesChanged(object sender, EventArgs e)
        {
            this.OnMenuItem_Filter_Tag_CategoriesChanged(this.menuItem_Filter_Tag, e);
        }

        private void menuItem_Filter_Tag_Click(object sender, EventArgs e)
        {
            // Category filtering itself happens through CategoryNamesChanged. A click on the
            // already checked tag item closes the menu and removes the filter.
            if (this.menuItem_Filter_Tag.Checked)
            {
                this.menuStripFilterContext?.Close();
                this.DismissFilter();
            }
        }

        protected override void OnFolderChanged(ViewProviderEventArgs args)
        {
            // Providers that expose accounts pass them to the tag filter, so it can offer those
            // accounts' categories. The assignment comes before the base call, so the accounts are
            // in place before the base method runs.
            if (args.ViewProvider is IViewProviderWithAccounts accounts)
            {
                this.menuItem_Filter_Tag.Accounts = accounts.Accounts;
            }

            base.OnFolderChanged(args);
        }

        /// <summary>
        /// Supplies the event-specific parts of the generic item list: column setup, cell text and
        /// images, sorting, editing, adding rows, and swipe actions.
        /// </summary>
        protected class EventItemBehaviour : ItemBehaviour
        {
            #region Column Names

            /// <summary>
            /// These names are the grid column names; GetDefaultSortOrder, GetSortField and
            /// setColumnImages all switch on them.
            /// </summary>
            internal const string RecurringColumnName = "Recurring";
            internal const string AttachmentColumnName = "Attachment";
            internal const string ReminderColumnName = "Reminder";
            internal const string OnlineMeetingColumnName = "OnlineMeeting";

            #endregion

            private controlEvents parentControl;

            public EventItemBehaviour(controlEvents parentControl)
                : base(parentControl)
            {
                this.parentControl = parentControl;
                // Subscribes to grid events for category-based text colours and account tooltips.
                parentControl.DataGrid.CellNeedForegroundColor += this.DataGrid_CellNeedForegroundColor;
                parentControl.DataGrid.CellNeedToolTip += this.DataGrid_CellNeedToolTip;
            }

            public override ICollectionView<EventItem> CreateView(IViewProvider viewProvider, IUIDispatcher dispatcher, System.Threading.CancellationToken cancellationToken, params SortField[] sortFields)
            {
                // The requested sort fields are passed through to the provider's event view.
                return viewProvider.CreateEventView(dispatcher, cancellationToken, sortFields: sortFields);
            }

            public override ColumnConfig GetColumnConfig(ColumnConfigKind kind, bool multiline, bool all)
            {
                // Only Views and Search layouts are defined; every other kind returns null.
                if (kind == ColumnConfigKind.Views || kind == ColumnConfigKind.Search)
                {
                    // Views with all false gives eight columns: Attachment, Recurring,
                    // OnlineMeeting, Summary, Location, Start, End, Category. Search adds Folder
                    // and Account, making ten. With all true, Views gives fifteen columns, adding
                    // Reminder, Description, Created, Updated, Folder, AccountName and Account.
                    var columns = new List<ColumnItem>();
                    columns.Add(new ColumnItem(EventItemBehaviour.AttachmentColumnName, 22));
                    columns.Add(new ColumnItem(EventItemBehaviour.RecurringColumnName, 22));
                    columns.Add(new ColumnItem(EventItemBehaviour.OnlineMeetingColumnName, 22));
                    if (all)
                    {
                        columns.Add(new ColumnItem(EventItemBehaviour.ReminderColumnName, 22));
                    }

                    columns.Add(new ColumnItem(SummaryColumnName, 260));
                    columns.Add(new ColumnItem(LocationColumnName, 260));
                    ColumnItem columnToSort;
                    columns.Add(columnToSort = new ColumnItem("Start", 120));
                    columns.Add(new ColumnItem("End", 120));
                    if (all)
                    {
                        columns.Add(new ColumnItem(DescriptionColumnName, 260));
                        columns.Add(new ColumnItem("Created", 120));
                        columns.Add(new ColumnItem("Updated", 120));
                    }

                    columns.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 60));
                    if ((kind == ColumnConfigKind.Search) || all)
                    {
                        columns.Add(new ColumnItem("Folder", 150));
                    }

                    if (all)
                    {
                        columns.Add(new ColumnItem("AccountName", 120));
                    }

                    if (all || kind == ColumnConfigKind.Search)
                    {
                        columns.Add(new ColumnItem("Account", 24));
                    }

                    // The default sort is by Start, then Summary; the two sort orders are left at
                    // their default value.
                    return new ColumnConfig(kind, columns.ToArray(), new[] { columnToSort.Name, SummaryColumnName }, new ColumnSortOrder[2], multiline);
                }

                return null;
            }

            public override DataGridColumn CreateDataGridColumn(string name)
            {
                DataGridColumn result;
                switch (name)
                {
                    // Summary is edited in place and is not used for grouping.
                    case SummaryColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Title, 260)
                        {
                            Binding = SummaryColumnName,
                            EditMode = EditModeType.BeginEdit,
                            UseGroups = false
                        };

                        break;

                    case DescriptionColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Description, 260)
                        {
                            Binding = DescriptionColumnName,
                            EditMode = EditModeType.BeginEdit,
                            UseGroups = false,
                            UseCustomBinding = true
                        };

                        break;

                    case LocationColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Location, 260)
                        {
                            Binding = LocationColumnName,
                            EditMode = EditModeType.BeginEdit
                        };

                        break;

                    // Start edits a property that also handles recurrence editing, while the
                    // displayed text comes from GetCellText.
                    case "Start":
                        result = new DataGridColumn(name, Resources.UI_base.Start, 120)
                        {
                            Binding = "StartLocalWithRecurrenceEdit",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.BeginEdit,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForLocalDate,
                            GroupTextType = DataGridGroupTextType.ShorterOfBoth,
                            UseCustomBinding = true,
                            UseLetterLookup = false
                        };

                        break;

                    case "End":
                        // End binds local time; SavingEditedValue and LoadingValueForEdit adjust
                        // all-day and recurring ends around it.
                        result = new DataGridColumn(name, Resources.UI_base.End, 120)
                        {
                            Binding = "EndLocal",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.BeginEdit,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForLocalDate,
                            GroupTextType = DataGridGroupTextType.ShorterOfBoth,
                            UseCustomBinding = true,
                            UseLetterLookup = false
                        };

                        break;

                    case "Created":
                        result = new DataGridColumn(name, Resources.UI_base.Created, 120)
                        {
                            Binding = "Created",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.Static,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate,
                            GroupTextType = DataGridGroupTextType.ShorterOfBoth,
                            UseLetterLookup = false
                        };

                        break;

                    case "AccountName":
                        result = new DataGridColumn(name, Resources.UI_base.AccountName, 90)
                        {
                            EditMode = EditModeType.None,
                            GroupTextType = DataGridGroupTextType.AssociatedItem
                        };

                        break;

                    case "Account":
                        result = new DataGridColumn(name, Resources.UI_base.AccountIcon, 24)
                        {
                            UseFixedWidth = true,
                            GroupTextType = DataGridGroupTextType.AssociatedItem,
                            EditMode = EditModeType.None,
                            DisplayMode = DataGridColumn.DisplayModeType.OnlyImage,
                            UseBindingImages = true,
                            ContentVerticalAlign = VerticalAlignment.Bottom
                        };

                        break;

                    // The recurring column groups by item type, with group titles taken from the
                    // second interval.
                    case EventItemBehaviour.RecurringColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Recurring, 24)
                        {
                            EditMode = EditModeType.None,
                            DisplayMode = DataGridColumn.DisplayModeType.OnlyImage,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Bottom,
                            AllowSelection = false,
                            UseFixedWidth = true
                        };

                        result.GroupIntervals = new List<GroupInterval>()
                        {
                            new GroupInterval(RecurringItemType.Event, Resources.UI.Controls_base.NotRecurring),
                            new GroupInterval(RecurringItemType.Recurring, Resources.UI.Controls_base.Reccurring),
                            new GroupInterval(RecurringItemType.Recurring, Resources.UI.Controls_base.Occurence),
                            new GroupInterval(null, Resources.UI.Controls_base.Overridden)
                        };

                        result.GroupTextType = DataGridGroupTextType.SecondInterval;
                        break;

                    case EventItemBehaviour.AttachmentColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Attachment, 24)
                        {
                            EditMode = EditModeType.None,
                            DisplayMode = DataGridColumn.DisplayModeType.OnlyImage,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Bottom,
                            AllowSelection = false,
                            UseFixedWidth = true
                        };

                        result.GroupIntervals = new List<GroupInterval>
                        {
                            new GroupInterval(false, Resources.UI.Controls_base.NoAttachments),
                            new GroupInterval(null, Resources.UI.Controls_base.WithAtachments)
                        };

                        result.GroupTextType = DataGridGroupTextType.SecondInterval;
                        break;

                    case EventItemBehaviour.ReminderColumnName:
                        result = new DataGridColumn(name, Resources.UI_base.Reminder, 24)
                        {
                            EditMode = EditModeType.None,
                            DisplayMode = DataGridColumn.DisplayModeType.OnlyImage,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Bottom,
                            AllowSelection = false,
                            UseFixedWidth = true
                        };

                        result.GroupIntervals = new List<GroupInterval>
                        {
                            new GroupInterval(false, Resources.UI.Controls_base.NoReminder),
                            new GroupInterval(null, Resources.UI.Controls_base.HasReminder)
                        };

                        result.GroupTextType = DataGridGroupTextType.SecondInterval;
                        break;

                    // No Flag column exists for events, so null is returned before any images are
                    // set.
                    case "Flag":
                        return null;

                    case CATEGORY_COLUMN_NAME:
                        result = new DataGridColumn(name, Resources.UI_base.Tag, 60)
                        {
                            EditMode = EditModeType.BeginEdit,
                            EditStyle = EditStyleType.Static,
                            Binding = "Categories",
                            GroupTextType = DataGridGroupTextType.AssociatedItem,
                            SortFieldCallback = MailClient.UI.Categories.CommonOperations.LocalizeCategories,
                            UseGroups = true,
                            UseCustomEditControl = true,
                            CellSpacing = new Padding(2, 1, 2, 1),
                        };

                        break;

                    case "Folder":
                        result = new DataGridColumn(name, Resources.UI_base.Folder, 150)
                        {
                            Binding = "Folder.DisplayName",
                            EditMode = EditModeType.None,
                            GroupTextType = DataGridGroupTextType.AssociatedItem
                        };

                        break;

                    case "Updated":
                        result = new DataGridColumn(name, Resources.UI_base.Updated, 120)
                        {
                            Binding = "LastModified",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.Static,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForLocalDate,
                            GroupTextType = DataGridGroupTextType.ShorterOfBoth,
                            UseLetterLookup = false
                        };

                        break;

                    case EventItemBehaviour.OnlineMeetingColumnName:
                        result = new DataGridColumn(name, Resources.UI.Controls_base.OnlineMeeting, 24)
                        {
                            DisplayMode = DataGridColumn.DisplayModeType.OnlyImage,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Bottom,
                            AllowSelection = false,
                            UseFixedWidth = true
                        };

                        result.GroupIntervals = new List<GroupInterval>
                        {
                            new GroupInterval(false, Resources.UI.Controls.controlCalendar_base.NoOnlineMeeting),
                            new GroupInterval(null, Resources.UI.Controls_base.OnlineMeeting)
                        };

                        result.GroupTextType = DataGridGroupTextType.SecondInterval;
                        break;

                    default:
                        // Any name not listed here throws, so a column preset naming an unknown
                        // column fails when the grid is built.
                        throw new ArgumentOutOfRangeException(name);
                }

                // Header and cell images are attached last, so they follow the current theme and
                // scale.
                this.setColumnImages(result);
                return result;
            }

            public override string GetFontSelectionBindingProperty()
            {
                // Rows are styled by the event's invitation state.
                return "IsInvitation";
            }

            public override Image GetCellImage(int rowIndex, DataGridColumn column, EventItem evnt)
            {
                if (column.Name == "Account")
                {
                    // The account avatar is 16 by 16 scaled to the control's DPI; other columns
                    // have no cell image.
                    return evnt.GetAccountAvatar(ScaleUtils.Scale(this.parentControl, new Size(16, 16)));
                }
                else
                {
                    return null;
                }
            }

            public override string GetCellText(int rowIndex, DataGridColumn column, EventItem evnt)
            {
                switch (column.Name)
                {
                    case "Start":
                        // All-day events show only the date, since a time of day carries no
                        // meaning for them.
                        if (evnt.IsAllDay())
                        {
                            return evnt.StartLocal.ToSafeString("d");
                        }
                        else
                        {
                            return evnt.StartLocal.ToSafeString("g");
                        }

                    case "End":
                        // A series with no end date is stored with an end of DateTime.MaxValue and
                        // shows a repeats-indefinitely text instead of a date.
                        if (evnt.Type == RecurringItemType.Recurring && evnt.EndLocal == DateTime.MaxValue)
                        {
                            return Resources.UI.Controls_base.RepeatsIndefinitely;
                        }
                        else if (evnt.IsAllDay())
                        {
                            // An all-day event is stored with its end at the midnight after its
                            // last day. For a one-day event the cell therefore shows the start
                            // date, not the following day.
                            return evnt.EndLocal.AddDays(-1).ToSafeString("d");
                        }
                        else
                        {
                            return evnt.EndLocal.ToSafeString("g");
                        }

                    case DescriptionColumnName:
                        // The HTML description is turned into plain text and flattened to one
                        // line. Replacing CRLF before LF keeps a Windows line break from becoming
                        // two spaces.
                        return HtmlConversion.HtmlConversion.MakePlainTextFromHtml(evnt.Description, false).Replace("\r\n", " ").Replace("\n", " ");

                    case "Created":
                        // Created uses a fixed day-month-year format with the invariant culture,
                        // so it does not follow the user's locale.
                        return evnt.Created.ToString("dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

                    case "AccountName":
                        return evnt.GetAccountName();

                    default:
                        return base.GetCellText(rowIndex, column, evnt);
                }
            }

            public override SortField GetSortField(string columnName)
            {
                // Start, and any column not listed, sorts by ScheduleSort.Start.
                switch (columnName)
                {
                    case "End":
                        return ScheduleSort.End;

                    case DescriptionColumnName:
                        return ScheduleSort.Description;

                    case LocationColumnName:
                        return ScheduleSort.Location;

                    case SummaryColumnName:
                        return ScheduleSort.Summary;

                    case "Created":
                        return ScheduleSort.Created;

                    case "AccountName":
                    case "Account":
                        return ScheduleSort.Account;

                    case EventItemBehaviour.ReminderColumnName:
                        return EventSort.HasReminder;

                    case EventItemBehaviour.AttachmentColumnName:
                        return EventSort.HasAttachments;

                    case EventItemBehaviour.RecurringColumnName:
                        return ScheduleSort.Type;

                    case "Folder":
                        return ScheduleSort.Folder;

                    case CATEGORY_COLUMN_NAME:
                        return EventSort.GetCategorySort(MailClient.UI.Categories.CommonOperations.LocalizeCategoryName);

                    case "Updated":
                        return ScheduleSort.Updated;

                    case EventItemBehaviour.OnlineMeetingColumnName:
                        return EventSort.IsOnlineMeeting;

                    default:
                        return ScheduleSort.Start;
                }
            }

            public override void NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
            {
                // Group titles come from the first event of the group, so all members are taken to
                // share the grouped value; other columns keep the default title.
                switch (e.Column.Name)
                {
                    case CATEGORY_COLUMN_NAME:
                        e.Text = MailClient.UI.Categories.CommonOperations.GetCategoryDisplayNames((EventItem)e.Group[0], null);
                        break;

                    case "Folder":
                        e.Text = ((EventItem)e.Group[0]).Folder.DisplayPath;
                        break;

                    case "Account":
                    case "AccountName":
                        e.Text = ((EventItem)e.Group[0]).GetAccountName();
                        break;
                }
            }

            public override void OnOpen(object sender, EventArgs e)
            {
                this.parentControl.Open(false);
            }

            public override void OnUseGroupsChanged(bool useGroups)
            {
                // The grouping choice is stored in settings, and ReloadSettings reads the same
                // setting back.
                Program.Settings.UseGroupsInCalendarView = useGroups;
            }

            public override void OnSetPropertyError(object sender, DataGridSetPropertyErrorHandlerEventArgs e)
            {
                // The inner exception holds the real cause; when it is missing the message box
                // gets null as its text.
                MessageBox.Show(e.Exception?.InnerException?.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            public override BaseDataObject GetDataObject(IEnumerable<EventItem> items)
            {
                return ScheduleDataObject.Create(items);
            }

            public override void ReloadSettings()
            {
                this.parentControl.DataGrid.UseGroups = Program.Settings.UseGroupsInCalendarView;
            }

            public override void Scale()
            {
                // Image sizes depend on the scale, so all column images are rebuilt after the base
                // rescale.
                base.Scale();
                foreach (var column in this.parentControl.DataGrid.Columns)
                {
                    this.setColumnImages(column);
                }
            }

            public override void LoadingValueForEdit(object sender, DataGridLoadingValueForEditEventArgs e)
            {
                // Only date pickers are adjusted: all-day events edit the date alone, and other
                // events edit date and time.
                if (e.Control is DateTimePicker control)
                {
                    if (e.BoundObject is IScheduleObject boundScheduleObject)
                    {
                        control.Format = DateTimePickerFormat.Custom;
                        if (boundScheduleObject.IsAllDay())
                        {
                            if (e.Column.Name == "End")
                            {
                                // an all-day event ends visually one day earlier
                                if (boundScheduleObject.Type != RecurringItemType.Recurring || boundScheduleObject.EndLocal != DateTime.MaxValue)
                                {
                                    // Undoes the exclusive all-day end so the picker shows the
                                    // last day; an endless series keeps its MaxValue end
                                    // untouched.
                                    e.Value = boundScheduleObject.EndLocal.AddDays(-1);
                                }
                            }

                            control.CustomFormat = DateTimeUtils.ToCustomFormat("d");
                        }
                        else
                        {
                            control.CustomFormat = DateTimeUtils.ToCustomFormat("g");
                        }
                    }
                }
            }

            /// <summary>
            /// Converts the edited end back to storage form; this is the reverse of
            /// LoadingValueForEdit.
            /// </summary>
            public override void SavingEditedValue(object sender, DataGridSavingEditedValueEventArgs e)
            {
                if (e.BoundObject is IScheduleObject boundScheduleObject)
                {
                    if (e.Column?.Name == "End" && e.Value != null)
                    {
                        DateTime endDateTime = (DateTime)e.Value;
                        // An end before the start is raised to the start, so the saved range never
                        // runs backwards.
                        if (endDateTime < boundScheduleObject.StartLocal)
                        {
                            endDateTime = boundScheduleObject.StartLocal;
                        }

                        // an recurring one must be repaired, else it's own RecurrenceRule does not match anymore
                        if (boundScheduleObject.Type == RecurringItemType.Recurring)
                        {
                            // All-day ends are exclusive, so a day is added back. The bound stays
                            // one day below MaxValue because AddDays(1) past DateTime.MaxValue
                            // would throw.
                            if (boundScheduleObject.IsAllDay() && endDateTime < DateTime.MaxValue.AddDays(-1))
                            {
                                boundScheduleObject.Recurrence.Until = endDateTime.AddDays(1);
                            }
                            else
                            {
                                // A timed series stores Until in UTC, converted from the local end
                                // entered by the user.
                                boundScheduleObject.Recurrence.Until = TimeZoneConvert.ConvertTimeToUtc(endDateTime, TimeZoneInfo.Local);
                            }
                            // For a series the End value is not written directly; Until was
                            // changed instead, and Handled is set to mark that.
                            e.Handled = true;
                        }
                        else
                        {
                            // Restores the exclusive end: picking the start day of a one-day
                            // all-day event stores the next midnight.
                            if (boundScheduleObject.IsAllDay())
                            {
                                // for all day event only, it has visually +1 day..
                                e.Value = endDateTime.AddDays(1);
                            }
                        }
                    }
                }
            }

            public override void OnValueChanged(object sender, DataGridValueChangedEventArgs e)
            {
                base.OnValueChanged(sender, e);
                // Negative row indexes do not stand for data rows, so they get no saved popup.
                if (e.RowIndex > -1)
                {
                    this.parentControl.RunAnimation(Resources.UI.Controls_base.EventSaved, false);
                }
            }

            public override ItemType CategoryParentType
            {
                get { return ItemType.Event; }
            }

            public override object OnNeedItemToAdd()
            {
                // A new row starts today at 08:00 local time, and its end is that start plus the
                // folder's default meeting length.
                DateTime dateTimeLocal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                // Start and end are given both as Unspecified local values with the local time
                // zone and as UTC values; the other fields start empty or at their neutral
                // defaults.
                return new EventItem(
                    new EventComposer(null,
                        null,
                        DateTime.UtcNow,
                        DateTime.SpecifyKind(dateTimeLocal, DateTimeKind.Unspecified),
                        dateTimeLocal.ToUniversalTime(),
                        TimeZoneInfo.Local,
                        DateTime.SpecifyKind(dateTimeLocal + this.parentControl.FolderNew.DefaultMeetingLength, DateTimeKind.Unspecified),
                        dateTimeLocal.ToUniversalTime() + this.parentControl.FolderNew.DefaultMeetingLength,
                        TimeZoneInfo.Local,
                        ScheduleStatus.Confirmed,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        null,
                        null,
                        new List<MailClient.Schedule.Attendee.Attendee>(),
                        string.Empty,
                        null,
                        ScheduleClass.None,
                        ScheduleTransparency.Default,
                        new TimeSpan(-1),
                        DateTime.MaxValue,
                        DateTime.MinValue,
                        DateTime.MinValue,
                        TimeZoneInfo.Local,
                        Array.Empty<MailClient.Attachments.IAttachment>()),
                    temp: false);
            }

            public override object OnAddingNewItem(object itemToAdd)
            {
                // The row is stored in the folder only when one is set; the item is returned
                // either way.
                if (this.parentControl.FolderNew != null)
                {
                    this.parentControl.FolderNew.EventItems.Add((EventItem)itemToAdd);
                    this.parentControl.RunAnimation(Resources.UI.Controls_base.EventSaved, false);
                }

                return itemToAdd;
            }

            protected override void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
            {
                // Without a search query nothing is highlighted.
                if (this.parentItemList.HighlightQuery == null)
                {
                    return;
                }

                // Each text column highlights the words of the matching part of the search query:
                // summary, location or description.
                if (e.Column.Name == SummaryColumnName)
                {
                    e.HighlightWords = this.GetValueFromSearchQuery<SummaryQuery>();
                }
                else if (e.Column.Name == LocationColumnName)
                {
                    e.HighlightWords = this.GetValueFromSearchQuery<LocationQuery>();
                }
                else if (e.Column.Name == DescriptionColumnName)
                {
                    e.HighlightWords = this.GetValueFromSearchQuery<DescriptionQuery>();
                }
            }

            public override void OnThemeChanged()
            {
                // A theme change re-tints every column image.
                foreach (DataGridColumn column in this.parentItemList.DataGrid.Columns)
                {
                    this.setColumnImages(column);
                }
            }

            private void DataGrid_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
            {
                if (e.BoundObject is ICategorizableItem categorized)
                {
                    // Items with categories take a text colour from them, worked out against the
                    // folder and the grid background; other rows keep the default colour.
                    e.Color = PaintUtils.GetCategorizableItemColorForDataGrid(categorized, this.parentItemList.Folder, this.parentControl.DataGrid.BackColor, e.Color);
                }
            }

            private void setColumnImages(DataGridColumn column)
            {
                // Header images use the header tint, and cell images use the grid image tint of
                // the active theme.
                var theme = Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this.parentItemList);
                var headerImageSize = ScaleUtils.Scale(this.parentControl, new Size(16, 16));
                switch (column.Name)
                {
                    case EventItemBehaviour.RecurringColumnName:
                        // The same recurring image is bound to all three item types.
                        Image image = MultiResImageResources.Repeat.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridImageTintColor);
                        column.Image = MultiResImageResources.Repeat.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor).EnsureNotNull();
                        column.SetBindingImage(
                            "Type",
                            new Dictionary<object, Image>
                            {
                                { RecurringItemType.Event, image },
                                { RecurringItemType.Occurence, image },
                                { RecurringItemType.Recurring, image }
                            });
                        break;

                    case EventItemBehaviour.AttachmentColumnName:
                        Image attachmentLinkHeader = MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor);
                        column.Image = attachmentLinkHeader;
                        column.SetBindingImage(
                            "HasAttachments",
                            MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridImageTintColor).EnsureNotNull());
                        break;

                    case EventItemBehaviour.ReminderColumnName:
                        Image reminderHeader = MultiResImageResources.Reminder.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor);
                        column.Image = reminderHeader;
                        column.SetBindingImage(
                            "HasReminder",
                            MultiResImageResources.Reminder.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridImageTintColor).EnsureNotNull());
                        break;

                    case "Flag":
                        Image headerImage = MultiResImageResources.FlagOutline.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor);
                        Image flaggedImage = MultiResImageResources.Flag.GetSuitableImageForSize(null, headerImageSize);

                        column.Image = headerImage;
                        // Flagged rows get the coloured flag and other rows a gray flag tinted for
                        // the theme.
                        column.SetBindingImage("Flagged", flaggedImage, MultiResImageResources.FlagGray.GetSuitableImageForSizeRecolored(null, headerImageSize, GridImageMiddleColor, theme.MainFormGridImageTintColor).EnsureNotNull());
                        break;

                    case "Account":
                        // The Account header falls back to a fixed colour when the theme's header
                        // tint is transparent; its cells draw avatars through GetCellImage.
                        Image headerAccountImage = MultiResImageResources.UserOutline.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor.ReplaceWhenTransparent(GridImageHeaderFallbackColor));
                        column.Image = headerAccountImage;
                        break;

                    case EventItemBehaviour.OnlineMeetingColumnName:
                        Image onlineMeetingHeader = MultiResImageResources.OnlineMeeting.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor);
                        column.Image = onlineMeetingHeader;
                        column.SetBindingImage(
                            "IsOnlineMeeting",
                            MultiResImageResources.OnlineMeeting.GetSuitableImageForSizeRecolored(null, headerImageSize, Color.Black, theme.MainFormGridImageTintColor).EnsureNotNull());
                        break;
                }
            }

            public override void RowSwipeActionPerformed(object sender, DataGridRowSwipeActionEventArgs e)
            {
                base.RowSwipeActionPerformed(sender, e);

                IEnumerable<EventItem> events = null;
                // Swiping a group header acts on every event in the group, and swiping a row acts
                // on that event alone.
                if (e.BoundObject is DataGridGroup group)
                {
                    events = group.Cast<EventItem>();
                }
                else if (e.BoundObject is EventItem item)
                {
                    events = new List<EventItem> { item };
                }

                if (events != null && e.ActionTag is RowSwipeAction action)
                {
                    // Delete goes through the private overload without permanent deletion and with
                    // confirmation, so undo is offered as for other deletes.
                    if (action == RowSwipeAction.Delete)
                    {
                        this.parentControl.Delete(events, false, false);
                    }
                }
            }

            public override void RowSwipeStart(object sender, DataGridRowSwipeEventArgs e)
            {
                base.RowSwipeStart(sender, e);
                // Right swipes are cancelled, so only left-swipe actions exist for events.
                if (e.SwipeDirection == ControlDataGrid.RowSwipeDirection.Right)
                {
                    e.Cancel = true;
                }
            }

            private void DataGrid_CellNeedToolTip(object sender, DataGridNeedToolTipEventArgs e)
            {
                // The Account column tooltip shows the account name, or an empty string for rows
                // that are not events.
                if (e.Column.Name == "Account")
                {
                    e.Text = (e.BoundObject as EventItem)?.GetAccountName() ?? string.Empty;
                    e.Action = CustomToolTipAction.Change;
                }
            }
        }
    }
}

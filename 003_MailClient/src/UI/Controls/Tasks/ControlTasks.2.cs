/*
 * Handles the task list's context menus and its drag-and-drop. Menu Opening handlers look at the
 * current or selected tasks and set which items are visible, and they rebuild the Due submenu each
 * time the menu opens. Click handlers then change every task in ActiveItems. Drag-and-drop works
 * only for plain drags of tasks that already belong to FolderNew. A drop copies the grouping value
 * (location, categories, start or due date) from the task it lands on to the dragged tasks.
 * GetDestinationItemGroupDate turns a date group into the date that the Start and Due drops write.
 */
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Protocols.CalDav;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Schedule.TimeZone;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.UI.Categories;
using MailClient.UI.Forms;
using MailClient.Resources.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MailClient.UI.DataObjects;
using static MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid;
using MailClient.Common.UI.Controls;
using MailClient.Utils;

namespace MailClient.UI.Controls.Tasks;

/// <summary>
/// This class implements task item browsing and management. Can be used in main area, dialogs and todo bar.
/// </summary>
public partial class controlTasks : controlTasksNonGenericParent, ICategoryGroupEditable, IControlWithPopup
{
    #region Context menu + menu management
    private void menuItem_Context_ShowAsICalendar_Click(object? sender, EventArgs e)
    {
        if (CurrentItem != null)
        {
            // The view shows the parent object when ParentItem is an IScheduleObject, so an item
            // with a parent is shown through that parent. Otherwise the item itself is shown.
            formSource.CreateICalendarView(CurrentItem.ParentItem as IScheduleObject ?? CurrentItem).Show();
        }
    }
    /// <summary>
    /// "Properties" item of the menuStripContext menu.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void menuItem_Context_Properties_Click(object? sender, EventArgs e)
    {
        // Occurrences show their own properties. Any other item type shows its parent when it has
        // one, and falls back to the item itself.
        if (CurrentItem != null)
        {
            using FormItemProperties frmProperties =
                new(CurrentItem.Type != RecurringItemType.Occurrence ? CurrentItem.ParentItem as IScheduleObject ?? CurrentItem : CurrentItem);
            // The dialog is modal and owned by this control. The using declaration disposes it
            // after it closes.
            frmProperties.ShowDialog(this);
        }
    }
    /// <summary>
    /// "New task" item of the NoData (location) context menu.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void menuItem_NoData_NewTask_Click(object sender, EventArgs e)
    {
        // Opens the new-task UI from the main form that contains this control, wherever the
        // control is hosted.
        UIUtils.ShowNewTask(UIUtils.FindMainForm(this));
    }

    private void menuItem_Context_Print_Click(object? sender, EventArgs e)
    {
        // Prints every task, while the Print Selected handler below prints only the selection.
        PrintAll(true);
    }

    private void menuItem_Context_PrintSelected_Click(object? sender, EventArgs e)
    {
        Print(true, true);
    }

    protected override void UpdateDragDropEffect(DragEventArgs e)
    {
        // The base effect stays in place unless the checks below override it for schedule data.
        base.UpdateDragDropEffect(e);

        if (ScheduleDataObject.IsScheduleDataObject(e.Data, false))
        {
            // KeyState bit 8 is the Ctrl key, so these rules apply only to drags without Ctrl
            // held.
            if ((e.KeyState & 8) == 0)
            {
                // Checks that every dragged TaskItem is already in FolderNew. Non-task objects in
                // the payload do not affect the result.
                bool sameFolderTasks = true;
                object? firstObj = null;
                foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                {
                    if (modelObj is TaskItem currentItem)
                    {
                        if (firstObj == null)
                        {
                            firstObj = modelObj;
                        }

                        if (currentItem.Folder != FolderNew)
                        {
                            sameFolderTasks = false;
                            break;
                        }
                    }
                }

                // When some dragged task comes from another folder, the effect set by the base
                // class is left unchanged.
                if (sameFolderTasks)
                {
                    // A Move is offered only when the grid is sorted and grouped, because a drop
                    // between groups is turned into a field change.
                    if (DataGrid.SortColumnIndex >= 0 && DataGrid.UseGroups)
                    {
                        // Allows a Move only for these five sort columns. Any other grouped column
                        // gives None, so the drop is refused.
                        if (DataGrid.SortColumn.Name == "Location" || DataGrid.SortColumn.Name == "Flag" || DataGrid.SortColumn.Name == "Category" || DataGrid.SortColumn.Name == "Start" || DataGrid.SortColumn.Name == "Due")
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
    }

    private void controlTasks_DragDrop(object sender, DragEventArgs e)
    {
        // The same folder and Ctrl checks as UpdateDragDropEffect run again, so a drop is applied
        // only when a Move could have been shown.
        if (ScheduleDataObject.IsScheduleDataObject(e.Data))
        {
            if ((e.KeyState & 8) == 0)
            {
                bool sameFolderTasks = true;
                object? firstObj = null;
                foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                {
                    if (modelObj is TaskItem currentItem)
                    {
                        if (firstObj == null)
                        {
                            firstObj = modelObj;
                        }

                        if (currentItem.Folder != FolderNew)
                        {
                            sameFolderTasks = false;
                            break;
                        }
                    }
                }

                if (sameFolderTasks && DataGrid.UseGroups)
                {
                    // Drop coordinates are in screen space, so they are converted to grid client
                    // space. Nothing happens unless the drop lands on a task row.
                    if (DataGrid.GetItem(DataGrid.PointToClient(new Point(e.X, e.Y)), true) is TaskItem destinationItem)
                    {
                        // The active sort column decides which field of the dragged tasks takes
                        // the destination task's value.
                        switch (DataGrid.SortColumn.Name)
                        {
                            case "Location":
                                // Each dragged task gets the same Location as the task it was
                                // dropped on.
                                foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                                {
                                    if (modelObj is TaskItem currentItem)
                                    {
                                        currentItem.Location = destinationItem.Location;
                                    }
                                }
                                break;
                            case "Category":
                                // Tasks are collected and categorised together in one
                                // SetCategories call. Any other dragged object gets the
                                // destination's category names added to its own set.
                                List<ICategorizableItem> itemsToCategorize = new();

                                foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                                {
                                    if (modelObj is TaskItem task)
                                    {
                                        itemsToCategorize.Add(task);
                                    }
                                    else
                                    {
                                        ((ICategorizableItem)modelObj).CategoryNames.UnionWith(destinationItem.CategoryNames);
                                    }
                                }

                                if (itemsToCategorize.Count > 0)
                                {
                                    CommonOperations.SetCategories(itemsToCategorize, destinationItem.CategoryNames);
                                }

                                break;
                            case "Start":
                                {
                                    // Dragged tasks already in the destination group keep their
                                    // start. Only tasks from other groups move to that group's
                                    // date.
                                    DataGridGroup destGroup = DataGrid.GetItemGroup(destinationItem).EnsureNotNull();

                                    foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                                    {
                                        if (modelObj is TaskItem currentItem)
                                        {
                                            DataGridGroup itemGroup = DataGrid.GetItemGroup(currentItem).EnsureNotNull();
                                            if (object.ReferenceEquals(itemGroup, destGroup) == false)
                                            {
                                                currentItem.StartLocal = GetDestinationItemGroupDate(destGroup);
                                            }
                                        }
                                    }
                                }
                                break;
                            case "Due":
                                {
                                    DataGridGroup destGroup = DataGrid.GetItemGroup(destinationItem).EnsureNotNull();
                                    {
                                        // The group date is computed once and used for every
                                        // dragged task.
                                        DateTime destGroupDate = GetDestinationItemGroupDate(destGroup);
                                        foreach (IScheduleObject modelObj in ScheduleDataObject.GetScheduleObjects(e.Data))
                                        {
                                            if (modelObj is TaskItem currentItem)
                                            {
                                                DataGridGroup itemGroup = DataGrid.GetItemGroup(currentItem).EnsureNotNull();
                                                if (object.ReferenceEquals(itemGroup, destGroup) == false)
                                                {
                                                    // BeginUpdate and EndUpdate batch the start and end
                                                    // changes into one update of the task.
                                                    currentItem.BeginUpdate();
                                                    // Start is moved back when it would come after the
                                                    // new due date, so start never ends up later than
                                                    // due.
                                                    if (destGroupDate < currentItem.StartLocal)
                                                    {
                                                        currentItem.StartLocal = destGroupDate;
                                                    }
                                                    // End is set to midnight after the group date. A
                                                    // group date of day D gives an end of D+1 at 00:00,
                                                    // which makes D the due day.
                                                    currentItem.EndLocal = destGroupDate.Date.AddDaysSafe(1);
                                                    currentItem.EndUpdate();
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a grid group to the date that a Start or Due drop writes. The result is always of kind
    /// Local.
    /// </summary>
    private DateTime GetDestinationItemGroupDate(DataGridGroup destGroup)
    {
        // A group without a DateTime membership value gives DateTime.MinValue.
        if (destGroup.MembershipValue is not DateTime date)
        {
            return DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Local);
        }
        // Going back one second gives the day before a boundary at midnight. A value of 00:00 on
        // day D becomes D-1, while 10:00 on D stays D. A value within one second of
        // DateTime.MaxValue gives today plus 30 days instead.
        DateTime resultDate = date < DateTime.MaxValue.AddSeconds(-1) ? date.AddSeconds(-1).Date : DateTime.Now.Date.AddDays(30);
        return DateTime.SpecifyKind(resultDate, DateTimeKind.Local);
    }

    /// <summary>
    /// Handler of the menuStripContext (context menu) Opening event, which initializes the menu.
    /// (Cancel Event)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void menuStripContext_Opening(object sender, CancelEventArgs e)
    {
        // The tag submenus of the item menu and of the group-header menu are both refreshed before
        // the menu is shown.
        menuItem_Context_Tag.RefreshState();
        menuItem_GroupHeader_Tag.RefreshState();

        // A shared helper sets the check state and visibility of the attendee status items and
        // their separator for the active items.
        MailClient.UI.Schedule.CommonOperations.ContextMenuAttendeeUpdateState(ActiveItems, menuItem_Context_Accepted, menuItem_Context_Declined, menuItem_Context_Tentative, menuItem_Context_Completed, menuItem_Context_InProgress, menuItem_Context_SeparatorStatus);

        HashSet<ISchedulingAccount> taskAccounts = new();
        bool tooManySelected = false;
        bool someaCompletedTasks = false;
        bool someReadOnlyTasks = false;
        TaskItem? currentItem = null;
        // The whole selection is scanned when there is no current item or when the focused item is
        // part of the selection. Otherwise only the current item is checked.
        if (CurrentItem == null || IsFocusedItemSelected)
        {
            int index = 0;
            foreach (TaskItem item in SelectedItems)
            {
                index++;
                // Collects the distinct scheduling accounts of the selected tasks, so later checks
                // can test whether any account lacks a field.
                if (item.Folder.Account is ISchedulingAccount schedulingAccount)
                {
                    if (!taskAccounts.Contains(schedulingAccount))
                    {
                        taskAccounts.Add(schedulingAccount);
                    }
                }
                if (item.Status == ScheduleStatus.Completed)
                {
                    someaCompletedTasks = true;
                }
                if (item.Folder.IsReadOnly)
                {
                    someReadOnlyTasks = true;
                }

                // The scan stops at 1000 items. Reaching that limit hides the Reminder and Tag
                // menus below.
                if (index == 1000)
                {
                    tooManySelected = true;
                    break;
                }
            }
            // Only an exact single selection becomes currentItem. Two or more selected tasks leave
            // it null, which hides the reminder line.
            if (index == 1)
            {
                currentItem = SelectedItems.First();
            }
        }
        else
        {
            currentItem = CurrentItem;
            if (currentItem.Folder.Account is ISchedulingAccount schedulingAccount)
            {
                if (!taskAccounts.Contains(schedulingAccount))
                {
                    taskAccounts.Add(schedulingAccount);
                }
            }
            if (CurrentItem.Status == ScheduleStatus.Completed)
            {
                someaCompletedTasks = true;
            }
            if (CurrentItem.Folder.IsReadOnly)
            {
                someReadOnlyTasks = true;
            }
        }

        // The current reminder time is shown as a menu line only for a single task that has a
        // reminder.
        if (currentItem == null || !currentItem.HasReminder)
        {
            menuItem_Context_Reminder_CurrentSetting.Visible = menuItem_Context_Reminder_CurrentSettingSeparator.Visible = false;
        }
        else
        {
            menuItem_Context_Reminder_CurrentSetting.Visible = menuItem_Context_Reminder_CurrentSettingSeparator.Visible = true;
            menuItem_Context_Reminder_CurrentSetting.Text = currentItem.NextReminder.ToLocalTime().DateTimeToString2(true);
        }

        // The Due submenu is hidden when any checked task is already completed.
        if (someaCompletedTasks)
        {
            menuItem_Context_Due.Visible = false;
        }
        else
        {
            // The submenu is rebuilt on every opening, so each interval reflects the time the menu
            // opens.
            menuItem_Context_Due.DropDownItems.Clear();
            foreach (GroupInterval group in DateTimeGroupUtils.GetGroupIntervalsForAgenda(false))
            {
                var item = new ToolStripMenuItem(group.Text);
                // Each interval item sets the due date of all active tasks to the interval's upper
                // boundary. An interval without a DateTime boundary uses DateTime.MinValue.
                item.Click += (s, z) =>
                {
                    DateTime upperBoundary = group.UpperBoundary is DateTime upperBoundaryDate ? upperBoundaryDate : DateTime.MinValue;
                    // The date is marked Unspecified and both time zones are set to Floating, so
                    // the value is stored as wall-clock time.
                    DateTime newDueDate = DateTime.SpecifyKind(upperBoundary, DateTimeKind.Unspecified);

                    // Works on a snapshot of ActiveItems, so edits to tasks cannot change the
                    // sequence being looped over.
                    foreach (TaskItem selectedActiveItem in ActiveItems.ToList())
                    {
                        try
                        {
                            selectedActiveItem.BeginUpdate();
                            // Start is moved back to the new due date when it would come after it.
                            if (newDueDate < selectedActiveItem.StartLocal)
                            {
                                selectedActiveItem.StartTimeZone = TimeZoneConvert.Floating;
                                selectedActiveItem.Start = newDueDate;
                            }

                            selectedActiveItem.EndTimeZone = TimeZoneConvert.Floating;
                            selectedActiveItem.End = newDueDate;
                            selectedActiveItem.EndUpdate();
                        }
                        catch (CanUpdateItemFailedException ex)
                        {
                            Common.UI.MessageBox.Show(ex.Message, Resources.UI.Controls_base.EventUpdateFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                };
                _ = menuItem_Context_Due.DropDownItems.Add(item);
            }
            int nItem = menuItem_Context_Due.DropDownItems.Count;
            // Both inserts go in before the last interval item. The second insert at the same
            // index lands ahead of the separator. With N intervals the end of the list reads:
            // interval N-1, Custom date, separator, interval N.
            menuItem_Context_Due.DropDownItems.Insert(nItem - 1, new ToolStripSeparator());
            menuItem_Context_Due.DropDownItems.Insert(nItem - 1, new ToolStripMenuItemWithControl(contextMenuCalendar) { Text = Resources.UI.Controls_base.CustomDate });
            menuItem_Context_Due.Visible = true;
        }

        // Reminder and Tag are hidden when the 1000-item limit was reached, when any involved
        // account flags the field as unsupported, or when any task is read-only.
        menuItem_Context_Reminder.Visible = !tooManySelected && !taskAccounts.Any((a) => a.UnsupportedTaskFields.HasFlag(UnsupportedFields.Reminder) == true) && !someReadOnlyTasks;
        menuItem_Context_Tag.Visible = !tooManySelected && !taskAccounts.Any((a) => a.UnsupportedTaskFields.HasFlag(UnsupportedFields.Tags) == true) && !someReadOnlyTasks;
        // This chained assignment gives all four items the same visibility from the read-only
        // flag, and it runs after the Due logic above.
        menuItem_Context_MoveToFolder.Visible = menuItem_Context_Status.Visible = menuItem_Context_Due.Visible = menuItem_Context_Delete.Visible = !someReadOnlyTasks;
    }
    /// <summary>
    /// Handler of the global date selection calendar.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void contextMenuCalendar_DateSelected(object? sender, DateRangeEventArgs e)
    {
        // Each active task's end is set to the chosen day, marked Local. The iteration runs over a
        // snapshot.
        foreach (TaskItem item in ActiveItems.ToList())
        {
            item.EndLocal = DateTime.SpecifyKind(e.Start, DateTimeKind.Local);
        }

        // The calendar sits inside the Due submenu, so the context menu is closed by hand once a
        // date is picked.
        menuStripContext.Close();
    }

    private void menuItem_GroupHeader_CollapseAll_Click(object? sender, EventArgs e)
    {
        DataGrid.CollapseAll();
        // EnsureVisible runs after the groups collapse or expand, so that the grid is scrolled to
        // a valid position again.
        DataGrid.EnsureVisible();
    }

    private void menuItem_GroupHeader_ExpandAll_Click(object? sender, EventArgs e)
    {
        DataGrid.ExpandAll();
        DataGrid.EnsureVisible();
    }

    private void menuItem_Context_Export_ExportToCSV_Click(object? sender, EventArgs e)
    {
        // The item menu and the group-header menu both route their CSV and HTML exports through
        // ExportWithGUI with the same arguments.
        ExportWithGUI(ExportFormat.CSV, true);
    }

    private void menuItem_Context_Export_ExportToHTML_Click(object? sender, EventArgs e)
    {
        ExportWithGUI(ExportFormat.HTML, true);
    }

    private void toolStripGroupMenuItemExportToCSV_Click(object? sender, EventArgs e)
    {
        ExportWithGUI(ExportFormat.CSV, true);
    }

    private void toolStripGroupMenuItemExportToHTML_Click(object? sender, EventArgs e)
    {
        ExportWithGUI(ExportFormat.HTML, true);
    }

    private void menuStripNoDataLocationContext_Opening(object sender, CancelEventArgs e)
    {
        // New Task is enabled only when a target folder for new tasks is set.
        menuItem_NoData_NewTask.Enabled = FolderNew != null;
    }

    private void menuItem_Context_Accepted_Click(object? sender, EventArgs e)
    {
        // The state is applied only when it is not already checked, so choosing the current state
        // does nothing.
        if (menuItem_Context_Accepted.CheckState != CheckState.Checked)
        {
            UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems, StandardAttendeePartStatus.Accepted);
        }
    }

    private void menuItem_Context_Declined_Click(object? sender, EventArgs e)
    {
        if (menuItem_Context_Declined.CheckState != CheckState.Checked)
        {
            UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems, StandardAttendeePartStatus.Declined);
        }
    }

    private void menuItem_Context_Tentative_Click(object? sender, EventArgs e)
    {
        if (menuItem_Context_Tentative.CheckState != CheckState.Checked)
        {
            UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems, StandardAttendeePartStatus.Tentative);
        }
    }

    private void menuItem_Context_Completed_Click(object? sender, EventArgs e)
    {
        if (menuItem_Context_Completed.CheckState != CheckState.Checked)
        {
            UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems, StandardAttendeePartStatus.Completed);
        }
    }

    private void menuItem_Context_InProgress_Click(object? sender, EventArgs e)
    {
        if (menuItem_Context_InProgress.CheckState != CheckState.Checked)
        {
            UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems, StandardAttendeePartStatus.InProgress);
        }
    }

    private void menuItem_Context_Status_InProgress_Click(object? sender, EventArgs e)
    {
        // Tasks in read-only folders are skipped. The loop runs over a copied list of ActiveItems.
        foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
        {
            if (selectedItem.Folder.IsReadOnly == false)
            {
                selectedItem.UserStatus = ScheduleStatus.InProgress;
            }
        }
    }

    private void menuItem_Context_Status_NotStarted_Click(object? sender, EventArgs e)
    {
        foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
        {
            if (selectedItem.Folder.IsReadOnly == false)
            {
                // Not Started maps to ScheduleStatus.Pending.
                selectedItem.UserStatus = ScheduleStatus.Pending;
            }
        }
    }

    private void menuItem_Context_Status_Completed_Click(object? sender, EventArgs e)
    {
        MarkAsCompleted();
    }

    private void menuItem_Context_Status_Deferred_Click(object? sender, EventArgs e)
    {
        foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
        {
            // Deferred maps to ScheduleStatus.Cancelled.
            selectedItem.UserStatus = ScheduleStatus.Cancelled;
        }
    }

    private void menuItem_Context_Status_WaitingOnSomeoneElse_Click(object? sender, EventArgs e)
    {
        foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
        {
            // Waiting On Someone Else maps to ScheduleStatus.Provisional.
            selectedItem.UserStatus = ScheduleStatus.Provisional;
        }
    }

    private void MenuItem_Context_Reminder_DropDownItemClicked(object? sender, ToolStripItemClickedEventArgs e)
    {
        // Reminder submenu items carry a TimeSpan in their Tag. Clicked items without one are
        // ignored.
        if (e.ClickedItem?.Tag is TimeSpan timeSpan)
        {
            // A span of -1 ticks means dismiss. Only tasks that have a reminder are dismissed.
            if (timeSpan.Ticks == -1)
            {
                foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
                {
                    if (selectedItem.HasReminder == true)
                    {
                        selectedItem.DismissReminder();
                    }
                }
            }
            else
            {
                // The reminder time is computed once, so every active task gets the same reminder
                // time.
                DateTime reminderLocal = DateTime.Now + timeSpan;

                foreach (TaskItem selectedItem in new List<TaskItem>(ActiveItems))
                {
                    selectedItem.NextReminderLocal = reminderLocal;
                }
            }
        }
    }

    private void menuItem_Context_Reminder_DropDownOpening(object? sender, EventArgs e)
    {
        // The Today item's Tag is the time left until 18:00 today. At 16:30 that is 1h30, which
        // the click handler adds to the current time.
        menuItem_Context_Reminder_Today.Tag = (DateTime.Now.Date.AddHours(18) - DateTime.Now);
        DateTime todayDateTime = DateTime.Now.Date.AddHours(18);
        // The Today option shows only while 18:00 is at least one hour away. At 16:30 it is shown,
        // and at 17:30 it is hidden.
        menuItem_Context_Reminder_Today.Visible = todayDateTime >= DateTime.Now.AddHours(1);
    }
    #endregion Context menu + menu management
}

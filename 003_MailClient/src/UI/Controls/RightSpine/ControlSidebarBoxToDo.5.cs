/*
 * Handles the to-do sidebar box's actions on its grid rows: moving or copying the active items to
 * a folder, running mail actions, marshalling delegates onto the UI thread, editing categories,
 * the search toolbar, and per-cell images and edit modes. For a move or copy, the active items are
 * sorted by type and recurrence or group roots are swapped for their parent items. The types
 * present become a folder-type mask that both filters the folder picker and must fit the target
 * folder. The long operation then moves each group of items through its source folder's
 * collection. The search toolbar opens from the menu, the filter action or typing on the grid, and
 * each filter change or clear reloads the grid through SetDataSourceAsync.
 */
using MailClient.Storage.Application;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Views;
using static MailClient.Extensions;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Mail;
using MailClient.Categories;
using MailClient.UI.Categories;
using System.Linq.Expressions;
using MailClient.Mail;
using static MailClient.MultiResImageResources;
using MailClient.Common.UI;
using MailClient.Storage.Application.Template;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Resources.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Forms;
using MailClient.UI.Controls.ControlSidebar;
using DataGrid = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid;
using MessageBox = MailClient.Common.UI.MessageBox;
using MailClient.Utils;

namespace MailClient.UI.Controls.RightSpine
{
    public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable,
        ISidebarDatagridContainer
    {
        #region Move/Copy operations
        /// <summary>
        /// A null targetFolder makes the method ask the user for a folder. Items of any type other
        /// than mail, task, contact or event are dropped without notice.
        /// </summary>
        private void MoveOrCopyToFolder(Folder targetFolder, bool move)
        {
            var mailList = new List<MailItem>();
            var taskList = new List<TaskItem>();
            var eventList = new List<EventItem>();
            var contactList = new List<ContactItem>();
            // collect all valid mail, task, event and contact items
            foreach (var item in ActiveItems)
            {
                if (item is MailItem mail)
                    mailList.Add(mail);
                else if (item is TaskItem task)
                    taskList.Add(task);
                else if (item is ContactItem contact)
                    contactList.Add(contact);
                else if (item is EventItem evt)
                    eventList.Add(evt);
            }

            // fix item types if one or more grouped items is selected
            for (int i = 0; i < taskList.Count;)
                if (taskList[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.RecurrenceRoot ||
                    taskList[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.GroupRoot)
                {
                    // A root row is replaced by its parent task. i is not advanced after RemoveAt
                    // because the next element shifts into slot i. The parent is appended at the
                    // end, so the loop checks it again later. The Contains test keeps one parent
                    // when several of its children are selected: two roots of the same series give
                    // one entry.
                    TaskItem tmp = taskList[i].ParentItem as TaskItem;
                    if (tmp != null && !taskList.Contains(tmp))
                        taskList.Add(tmp);
                    taskList.RemoveAt(i);
                }
                else
                    i++;

            // Same replacement as for tasks: a root event becomes its parent event, once per
            // parent, and the index advances only when nothing was removed.
            for (int i = 0; i < eventList.Count;)
                if (eventList[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.RecurrenceRoot ||
                    eventList[i].Type == MailClient.Schedule.Recurrence.RecurringItemType.GroupRoot)
                {
                    EventItem tmp = eventList[i].ParentItem as EventItem;
                    if (tmp != null && !eventList.Contains(tmp))
                        eventList.Add(tmp);
                    eventList.RemoveAt(i);
                }
                else
                    i++;

            // Each non-empty list adds its flag, so one mail plus one task gives Mailbox | Tasks.
            var folderType = FolderType.None;
            if (mailList.Count > 0)
                folderType |= FolderType.Mailbox;
            if (taskList.Count > 0)
                folderType |= FolderType.Tasks;
            if (contactList.Count > 0)
                folderType |= FolderType.Contacts;
            if (eventList.Count > 0)
                folderType |= FolderType.Calendar;

            // Nothing to move when no item survived the type sorting and root replacement.
            if (folderType == FolderType.None)
                // no valid items selected
                return;

            if (targetFolder == null)
            {
                // The picker gets the combined mask. Cancelling it, or accepting with no folder
                // chosen, leaves targetFolder null, and the rest of the method is skipped.
                using (var form = new formSelectFolder(null, folderType, false, false))
                {
                    if (form.ShowDialog(TopLevelControl) == DialogResult.OK)
                    {
                        if (form.SelectedFolder != null)
                            targetFolder = form.SelectedFolder;
                    }
                }
            }

            if (targetFolder != null)
            {
                // The target's type must contain every flag of the mask. For a mask of Mailbox |
                // Tasks and a Tasks folder, the AND gives Tasks, which differs from the mask, so
                // the error is shown and nothing moves.
                if ((folderType & targetFolder.Type) != folderType)
                {
                    MessageBox.Show(ParentForm, ControlSidebar_base.TargetFolderIsNotCompatible,
                        move ? MailClient.Resources.UI.Forms.MovingItems : MailClient.Resources.UI.Forms.CopyingItems, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    if (move)
                    {
                        // Each list is grouped by its source folder because MoveRange is called on
                        // that folder's own collection. The cancellation token from the
                        // long-operation form is passed to every call. The lists are handled in
                        // the order mail, tasks, events, contacts.
                        FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.MovingItems, cancellationToken =>
                        {
                            mailList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.MailItems.MoveRange(g, targetFolder, cancellationToken, null));
                            taskList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.TaskItems.MoveRange(g, targetFolder, cancellationToken, null));
                            eventList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.EventItems.MoveRange(g, targetFolder, cancellationToken, null));
                            contactList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.ContactItems.MoveRange(g, targetFolder, cancellationToken, null));
                        });
                    }
                    else
                    {
                        // Same grouping as the move branch, but CopyRange leaves the source items
                        // in place.
                        FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.CopyingItems, cancellationToken =>
                        {
                            mailList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.MailItems.CopyRange(g, targetFolder, cancellationToken, null));
                            taskList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.TaskItems.CopyRange(g, targetFolder, cancellationToken, null));
                            eventList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.EventItems.CopyRange(g, targetFolder, cancellationToken, null));
                            contactList.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.ContactItems.CopyRange(g, targetFolder, cancellationToken, null));
                        });
                    }
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    // Only an OperationException inside the TargetInvocationException is shown to
                    // the user as an error box. Any other inner cause is rethrown with the wrapper
                    // intact.
                    if (ex.InnerException is MailClient.Storage.Application.OperationException boe)
                    {
                        MessageBox.Show(boe.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        // rethrow
                        throw;
                }
            }
        }
        #endregion Move/Copy operations

        /// <summary>
        /// With context set, the active items are used; otherwise only the selected rows. Items
        /// that are not mail are filtered out before the list is handed to the shared mail-action
        /// routine.
        /// </summary>
        public async void PerformMailAction(bool context, MailClient.UI.Mail.CommonOperations.MailActionType forwardReplyType)
        { 
            await MailClient.UI.Mail.CommonOperations.PerformMailActionAsync(
                (context ? ActiveItems : SelectedItems).OfType<MailClient.Storage.Application.Mail.MailItem>().ToList(), 
                forwardReplyType, 
                this.ParentForm,
                null,
                null,
                true);
        }

        #region IUIDispatcher IMPLEMENTATION

        /// <summary>
        /// Dispatches the speficied delegate method.
        /// </summary>
        /// <param name="methodDelegate">The delegate which invokes specified method via BeginInvoke()</param>
        /// <param name="parameters">An array of objects to pass as arguments to the given method. This can be null if no arguments are needed.</param>
        void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
        {
            // The delegate is queued onto the control's thread rather than run at once.
            // BeginUpdate and EndUpdate bracket it so grid changes made by the delegate are
            // applied together.
            this.SafeBeginInvoke(() =>
            {

                DataGrid.BeginUpdate();
                methodDelegate.DynamicInvoke(parameters);
                DataGrid.EndUpdate();
            });
        }

        /// <summary>
        /// Check if calling thread has permission to access this UI component.
        /// </summary>
        /// <returns>True if current thread is main thread, False on the other case.</returns>
        bool IUIDispatcher.CheckAccess()
        {
            // Access is allowed exactly when no invoke is required, i.e. on the thread that owns
            // the control.
            return !this.SafeInvokeRequired();
        }

        #endregion IUIDispatcher IMPLEMENTATION

        #region ICategorizableEditorUI

        #region Active Items
        /// <summary>
        /// If the focused row is not part of the selection, only that focused item is yielded.
        /// Otherwise every selected row is yielded. Rows that do not implement ICategorizableItem
        /// are skipped. Being an iterator, it reads the grid state only when enumerated.
        /// </summary>
        public IEnumerable<ICategorizableItem> ActiveCategoriesItems
        {
            get
            {
                if (!controlDataGrid.IsFocusedItemSelected && controlDataGrid.FocusedItem != null)
                {
                    var item = controlDataGrid.FocusedItem as ICategorizableItem;
                    if (item != null)
                        yield return item;
                }
                else
                {
                    foreach (object o in controlDataGrid.SelectedItems)
                    {
                        var item = o as ICategorizableItem;
                        if (item != null)
                            yield return item;
                    }
                }
            }
        }
        #endregion

        #region Selected Items
        /// <summary>
        /// Unlike ActiveCategoriesItems, this ignores focus and yields only the categorizable rows
        /// among the selection.
        /// </summary>
        public IEnumerable<ICategorizableItem> SelectedCategoriesItems
        {
            get
            {
                foreach (object o in controlDataGrid.SelectedItems)
                {
                    var item = o as ICategorizableItem;
                    if (item != null)
                        yield return item;
                }
            }
        }
        #endregion

        /// <summary>
        /// Forwards to the shared category operations; the group methods keep no state of their own
        /// here.
        /// </summary>
        public void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            MailClient.UI.Categories.CommonOperations.AddCategories(items, categories);
        }

        public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            MailClient.UI.Categories.CommonOperations.RemoveCategories(items, categories);
        }

        public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
        {
            MailClient.UI.Categories.CommonOperations.ToggleCategory(items, category);
        }

        #endregion ICategorizableEditorUI

        /// <summary>
        /// Acts as a toggle keyed on the toolbar's visibility.
        /// </summary>
        public override void ExecuteFilterAction()
        {
            if (controlToolbar.Visible)
                HideSearch();
            else
                ShowSearch();
        }

        private void ShowSearch()
        {
            controlToolbar.Visible = true;
            // Focus goes to the search box so typing lands there at once.
            controlSidebarSearch.Focus();
        }

        private void HideSearch()
        {
            controlToolbar.Visible = false;
            // Focus returns to the grid so keyboard navigation continues there.
            DataGrid.Focus();
        }

        #region MENU ITEMS EVENT HANDLERS


        /// <summary>
        /// Menu item to show searchbox for filtering tasks
        /// </summary>
        private void menuItem_Options_Search_Click(object sender, EventArgs e)
        {
            // The box is expanded if collapsed, since a hidden toolbar in a collapsed box would
            // not be usable.
            ShowSearch();
            if (!Expanded)
                Expand();
        }

        #endregion MENU ITEMS EVENT HANDLERS

        /// <summary>
        /// I've added this because top control border on window activation turn from drawing border to white color.
        /// White on white background completly hides border.
        /// </summary>
        private void controlToolbar_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn only while the search box has focus and a pen exists. With a
            // 30-pixel toolbar the rectangle starts at y = 1 with height 27, and its width is
            // Width - 1 so the right edge stays inside the control.
            if (controlSidebarSearch.Focused && focusedSearchBorderPen != null)
            {
                Rectangle rectangle = new Rectangle(0, 1, Width - 1, controlToolbar.Bottom - controlToolbar.Top - 3);
                e.Graphics.DrawRectangle(focusedSearchBorderPen, rectangle);
            }
        }

        private void controlSidebarSearch_Enter(object sender, EventArgs e)
        {
            // Repainting the toolbar lets the Paint handler draw the focus border.
            controlToolbar.Invalidate();
        }

        private void controlSidebarSearch_Leave(object sender, EventArgs e)
        {
            // Leaving an empty search box closes the toolbar. Text that is still present keeps it
            // open.
            if (controlSidebarSearch.Text == "")
                HideSearch();

            // Repaint removes the focus border now that the box has lost focus.
            controlToolbar.Invalidate();
        }

        private void controlDataGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // start search with pressed key on grid
            if (char.IsLetterOrDigit(e.KeyChar))
            {
                // Only letters and digits start a search. The typed character replaces any earlier
                // text, the box is marked filtered, and the caret moves to the end so further
                // typing appends.
                ShowSearch();
                controlSidebarSearch.Text = e.KeyChar.ToString();
                controlSidebarSearch.IsFiltered = true;
                controlSidebarSearch.ScrollToEnd(true);
            }

        }

        private void controlSidebarSearch_FilterChanged(object sender, EventArgs e)
        {
            // Each filter change reloads the grid's data source with the current filter.
            SetDataSourceAsync(false);
        }

        private void controlSidebarSearch_FilterClear(object sender, ControlSearchTextBox.FilterClearEventArgs e)
        {
            // Only an expired filter hides the toolbar. Other clear reasons keep it open, while
            // the data source is reloaded in every case.
            if (e.FilterClearReason == ControlSearchTextBox.FilterClearReason.Expired)
                HideSearch();
            SetDataSourceAsync(false);
        }

        private void controlSidebarSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape clears the text and the filtered state before hiding, so the next search
            // starts fresh.
            if (e.KeyCode == Keys.Escape)
            {
                controlSidebarSearch.Text = "";
                controlSidebarSearch.IsFiltered = false;
                HideSearch();
            }
        }

        private void controlDataGrid_CellNeedEditMode(object sender, DataGridCellNeedEditModeEventArgs e)
        {
            // Only the Summary column is decided here. It gets permanent in-place editing for task
            // rows or rows with no bound object, and only when entered by a mouse click on the
            // cell. Other columns keep their default mode.
            if (e.Column.Binding == "Summary")
            {
                if ((e.BoundObject is TaskItem || e.BoundObject == null) &&
                    e.EditSource == EditModeEnterSource.MouseClickOnCell)
                    e.EditMode = EditModeType.Permanent;
                else
                    e.EditMode = EditModeType.None;
            }
        }

        /// <summary>
        /// Event handler for CellNeedImage event.
        /// </summary>
        private void controlDataGrid_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
        {
            // The 16x16 icon size is scaled for this control, so every image chosen below matches
            // the display scale.
            Size size = ScaleUtils.Scale(this, new Size(16, 16));

            // The first matching item type supplies the image and returns. A row of any other type
            // leaves Value unset.
            if (e.Column == imageColumn)
            {
                var mailItem = e.BoundObject as MailClient.Storage.Application.Mail.MailItem;
                if (mailItem != null)
                {
                    e.Value = GetMailIcon(mailItem, size);
                    return;
                }
                var taskItem = e.BoundObject as MailClient.Storage.Application.Task.TaskItem;
                if (taskItem != null)
                {
                    e.Value = GetTaskIcon(taskItem, size);
                    return;
                }
                if (e.BoundObject is MailClient.Storage.Application.Contact.ContactItem)
                {
                    // Contacts show the birthday image, with the variant chosen by whether the
                    // grid background is dark.
                    e.Value = MultiResImageResources.Birthday.GetSuitableImageForSize(size, controlDataGrid.BackColor.IsDarkColor());
                    return;
                }
                var eventItem = e.BoundObject as MailClient.Storage.Application.Event.EventItem;
                if (eventItem != null)
                {
                    e.Value = GetCalendarIcon(eventItem, size);
                    return;
                }
            }
            else if (e.Column == completedColumn)
            {
                // Mail: a flag while not completed, a gray flag only on the hovered row once
                // completed. Task: a check when completed, an empty box only on the hovered row
                // otherwise. Every other case leaves the cell without an image.
                var todoItem = (MailClient.Storage.Application.ITodoItem)e.BoundObject;

                if (e.BoundObject is MailClient.Storage.Application.Mail.MailItem)
                {
                    if (!todoItem.IsCompleted)
                    {
                        // The flag image is created once, on first use, at the size in effect
                        // then, and reused for every later row.
                        if (flagImg == null)
                            flagImg = MultiResImageResources.Flag.GetSuitableImageForSize(size, false);
                        e.Value = flagImg;
                        return;
                    }
                    else if (e.RowIndex == DataGrid.HoveredRow)
                    {
                        if (flagImgGray == null)
                            flagImgGray = MultiResImageResources.FlagGray.GetSuitableImageForSize(size, false);
                        e.Value = flagImgGray;
                        return;
                    }
                }
                else if (e.BoundObject is MailClient.Storage.Application.Task.TaskItem)
                {
                    if (todoItem.IsCompleted)
                    {
                        e.Value = bitmapCheck;
                        return;
                    }
                    else if (e.RowIndex == DataGrid.HoveredRow)
                    {
                        e.Value = bitmapCheckOff;
                        return;
                    }
                }
            }
        }
    }
}

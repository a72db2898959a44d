/*
 * TaskItemBehaviour fits the tasks data grid to task items. It maps column names to storage sort
 * fields, names group headers, handles the Space key, edit errors and value saving, and builds and
 * stores new tasks. OnNeedItemToAdd builds a default task, and OnAddingNewItem then stores it in
 * the current folder. GetCategoriesPreferredWidth and DrawCategories extend the category cell with
 * attendee chips in multiline mode. Both measure attendee addresses with the same lazily created
 * categoryFont and fall back to a single person icon when the chips overflow the space.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using global::MailClient.Accounts;
using global::MailClient.Common.UI;
using global::MailClient.Common.UI.Controls.ControlDataGrid;
using global::MailClient.Common.UI.Themes;
using global::MailClient.UI.DataObjects;
using TimeZoneConvert = global::MailClient.Schedule.TimeZone.TimeZoneConvert;
using global::MailClient.Storage.Application;
using global::MailClient.Storage.Query;
using global::MailClient.Storage.Schedule.Query;
using global::MailClient.UI.Categories;
using global::MailClient.Resources.UI;
using IAttachment = global::MailClient.Attachments.IAttachment;
using global::MailClient.Utils;
using global::MailClient.Storage.Task.Query;
using global::MailClient.Storage.Application.Task;

namespace MailClient.UI.Controls.Tasks;

public partial class controlTasks : controlTasksNonGenericParent, ICategoryGroupEditable, IControlWithPopup
{
    #region Controls

    protected partial class TaskItemBehaviour : ItemBehaviour
    {
        #region ItemBehaviour

        /// <summary>
        /// Both AccountColumnName and "AccountName" sort by account. Any column name not listed
        /// falls through to the Start sort, so a renamed or new column sorts by start date without
        /// any error.
        /// </summary>
        public override SortField GetSortField(string columnName)
        {
            switch (columnName)
            {
                case "Start":
                    return ScheduleSort.Start;
                case DueColumnName:
                    return TaskSort.TodoSort;
                case CompletedColumnName:
                    return TaskSort.Completed;
                case DescriptionColumnName:
                    return ScheduleSort.Description;
                case LocationColumnName:
                    return ScheduleSort.Location;
                case CATEGORY_COLUMN_NAME:
                    // The category sort gets a delegate that localizes each stored category name,
                    // so categories are ordered by the names the user sees.
                    return TaskSort.GetCategorySort(delegate (string x)
                    {
                        return global::MailClient.UI.Categories.CommonOperations.LocalizeCategoryName(x);
                    });
                case ReminderColumnName:
                    return TaskSort.HasReminder;
                case SummaryColumnName:
                    return ScheduleSort.Summary;
                case "Percent":
                    return TaskSort.PercentComplete;
                case CreatedColumnName:
                    return ScheduleSort.Created;
                case AccountColumnName:
                case "AccountName":
                    return ScheduleSort.Account;
                case "Updated":
                    return ScheduleSort.Updated;
                case AttachmentColumnName:
                    return TaskSort.HasAttachments;
                case RecurringColumnName:
                    return ScheduleSort.Type;
                case "Folder":
                    return ScheduleSort.Folder;
                case StatusColumnName:
                    return TaskSort.IsCompleted;
                case UserStatusColumnName:
                    return TaskSort.Status;
                default:
                    return ScheduleSort.Start;
            }
        }

        /// <summary>
        /// The header text is taken from the first item of the group, since every item grouped
        /// under one column shares that column's value. Columns not handled here leave e.Text as
        /// the grid supplied it.
        /// </summary>
        public override void NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
        {
            // The first group element is cast straight to TaskItem, so a group holding any other
            // object type throws here.
            var group = global::MailClient.NullabilityExtensions.EnsureNotNull((object)e.Group[0])!;
            string name = e.Column.Name;
            TaskItem taskItem = (TaskItem)group;
            if (!(name == CATEGORY_COLUMN_NAME))
            {
                if (!(name == "Folder"))
                {
                    if (!(name == AccountColumnName) && !(name == "AccountName"))
                    {
                        if (name == UserStatusColumnName)
                        {
                            // The stored schedule status is mapped to task-status text, so headers
                            // read like the values in the user status column.
                            e.Text = global::MailClient.UI.Schedule.CommonOperations.MapScheduleStatusToTaskStatus(taskItem.UserStatus);
                        }
                    }
                    else
                    {
                        e.Text = taskItem.GetAccountName();
                    }
                }
                else
                {
                    e.Text = taskItem.Folder.DisplayPath;
                }
            }
            else
            {
                // Category display names are resolved against the parent control's folder.
                e.Text = global::MailClient.UI.Categories.CommonOperations.GetCategoryDisplayNames(taskItem, parentControl.Folder);
            }
        }

        public override void OnOpen(object sender, EventArgs e)
        {
            parentControl.Open(false);
        }

        /// <summary>
        /// Space toggles completion of the focused task. The base handler runs first and may
        /// already mark the key handled, and a key that would start cell editing is left to the
        /// grid.
        /// </summary>
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            // Any() proves at least one item is selected and ElementAtOrDefault(1) == null proves
            // there is no second one, so the toggle applies only when exactly one item is
            // selected.
            if (!e.Handled && !parentControl.DataGrid.WillEnterEditModeOnKeyPress(e) && e.KeyCode == Keys.Space && parentControl.SelectedItems.Any((TaskItem _) => true) && (object)parentControl.SelectedItems.ElementAtOrDefault(1) == null && (object)parentControl.FocusedTask != null)
            {
                ((TaskItem)(object)parentControl.FocusedTask).IsCompleted = !((TaskItem)(object)parentControl.FocusedTask).IsCompleted;
                e.Handled = true;
            }
        }

        public override void OnUseGroupsChanged(bool useGroups)
        {
            // The grouping choice is persisted in settings, and ReloadSettings reads the same
            // setting back into the grid.
            Program.Settings.UseGroupsInTasksView = useGroups;
        }

        public override void OnSetPropertyError(object sender, DataGridSetPropertyErrorHandlerEventArgs e)
        {
            // Only the inner exception's message is shown; when there is no inner exception, the
            // message argument is null.
            global::MailClient.Common.UI.MessageBox.Show(e.Exception?.InnerException?.Message, global::MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public override void OnNeedMasterDetailDataSource(object sender, DataGridNeedMasterDetailDataSourceEventArgs e)
        {
            if (e.Column.Name == UserStatusColumnName)
            {
                // Only the user status column gets a drop-down source, the schedule status list;
                // other columns receive no master-detail data.
                e.MasterDetailDataGrid.SetDataSource(listScheduleStatus);
            }
        }

        public override BaseDataObject GetDataObject(IEnumerable<TaskItem> items)
        {
            return ScheduleDataObject.Create(items);
        }

        public override void ReloadSettings()
        {
            parentControl.DataGrid.UseGroups = Program.Settings.UseGroupsInTasksView;
        }

        /// <summary>
        /// The cached circle pen is disposed and cleared before the base rescale, so a pen built
        /// for the old scale is not kept. Column images are then set again for each column.
        /// </summary>
        public override void Scale()
        {
            circlePen?.Dispose();
            circlePen = null;
            base.Scale();
            foreach (DataGridColumn column in parentControl.DataGrid.Columns)
            {
                setColumnImages(column);
            }
        }
        #endregion

        public override ItemType CategoryParentType => ItemType.Task;

        /// <summary>
        /// The custom layout is used only in the list-with-detail view.
        /// </summary>
        public override bool UseCustomLayout => parentControl.viewType == TaskViewType.ListWithDetail;

        /// <summary>
        /// Builds the default new task. Start is today's local midnight when TasksAutofillStart is
        /// on and due is the next midnight when TasksAutofillEnd is on; otherwise each stays
        /// default(DateTime). For example, with both on and today being the 10th, start is the 10th
        /// 00:00 and due is the 11th 00:00, each converted to UTC from the local zone.
        /// </summary>
        public override object OnNeedItemToAdd()
        {
            DateTime dateTime = DateTime.Now.Date;
            DateTime start = Program.Settings.TasksAutofillStart ? dateTime : default(DateTime);
            DateTime due = Program.Settings.TasksAutofillEnd ? dateTime.AddDays(1.0) : default(DateTime);
            // FolderNew may be null, and then a null default advance is passed on to
            // CalculateReminderAdvance.
            DateTime? reminderAdvance = global::MailClient.Abstractions.UI.Schedule.CommonOperations.CalculateReminderAdvance(parentControl.FolderNew?.DefaultTaskReminderAdvance);
            // Both dates are marked Unspecified so the conversion below treats them as local
            // wall-clock times rather than as already-kinded values.
            start = DateTime.SpecifyKind(start, DateTimeKind.Unspecified);
            due = DateTime.SpecifyKind(due, DateTimeKind.Unspecified);
            DateTime utcNow = DateTime.UtcNow;
            DateTime localStart = start;
            DateTime startTime = TimeZoneConvert.ConvertTimeToUtc(start, TimeZoneInfo.Local);
            TimeZoneInfo startTimeZone = TimeZoneInfo.Local;
            DateTime localEnd = due;
            DateTime dueTime = TimeZoneConvert.ConvertTimeToUtc(due, TimeZoneInfo.Local);
            TimeZoneInfo dueTimeZone = TimeZoneInfo.Local;
            DateTime dateCompleted = DateTime.MaxValue;
            int sequenceNumber = 0;
            global::MailClient.Schedule.ScheduleStatus status = global::MailClient.Schedule.ScheduleStatus.NEEDS_ACTION;
            string summary = string.Empty;
            string description = string.Empty;
            string localization = string.Empty;
            string[] categories = new string[0];
            string accountItemId = string.Empty;
            global::MailClient.Schedule.ScheduleClass scheduleClass = global::MailClient.Schedule.ScheduleClass.None;
            global::MailClient.Schedule.ScheduleTransparency transparency = global::MailClient.Schedule.ScheduleTransparency.Transparent;
            TimeSpan releaseTime = TimeSpan.FromTicks(-1L);
            // A reminder advance returned for the folder is stored in UTC; with no value,
            // DateTime.MaxValue is stored instead.
            DateTime utcReminderAdvance = (reminderAdvance.HasValue ? reminderAdvance.GetValueOrDefault().ToUniversalTime() : DateTime.MaxValue);
            DateTime reminderTime = DateTime.MinValue;
            DateTime lastModified = DateTime.MinValue;
            TimeZoneInfo tzid = TimeZoneInfo.Local;
            IAttachment[] attachments = new IAttachment[0];
            DateTime imported = default(DateTime);
            // The composer receives the local and UTC forms of start and due together with their
            // time zones, all set to the local zone.
            return new global::MailClient.Storage.Application.Task.TaskItem(new global::MailClient.Schedule.Task.TaskComposer(null, null, utcNow, localStart, startTime, startTimeZone, localEnd, dueTime, dueTimeZone, dateCompleted, sequenceNumber, status, summary, description, localization, null, categories, null, accountItemId, null, scheduleClass, transparency, releaseTime, utcReminderAdvance, reminderTime, lastModified, tzid, attachments, imported));
        }

        /// <summary>
        /// A date saved in the due column is moved one day later through AddDaysSafe; picking the
        /// 10th, for example, stores the 11th. Values of every other column, and non-date due
        /// values, go to the base handler.
        /// </summary>
        public override void SavingEditedValue(object sender, DataGridSavingEditedValueEventArgs e)
        {
            if ((object)e.Column != null && e.Column.Name == DueColumnName && e.Value is DateTime dateTime)
            {
                e.Value = DateTimeUtils.AddDaysSafe(dateTime, 1);
            }
            else
            {
                base.SavingEditedValue(sender, e);
            }
        }

        /// <summary>
        /// The task is stored only when a folder is open; its TaskItems gets the item and the saved
        /// animation runs. Without a folder the item is returned unstored.
        /// </summary>
        public override object OnAddingNewItem(object itemToAdd)
        {
            if ((object)parentControl.FolderNew != null)
            {
                parentControl.FolderNew.TaskItems.Add((global::MailClient.Storage.Application.Task.TaskItem)itemToAdd);
                parentControl.RunAnimation(Controls_base.TaskSaved, false);
            }
            return itemToAdd;
        }

        /// <summary>
        /// In multiline mode the created column uses the theme's time color. Other cells of
        /// categorizable items take a color from their categories, and cells for other objects keep
        /// the incoming color.
        /// </summary>
        private void DataGrid_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
        {
            if (e.BoundObject is ICategorizableItem item)
            {
                if ((object)e.Column == (object)createdColumn && parentItemList.DataGrid.MultiLine)
                {
                    e.Color = ThemeManager.Instance.GetActiveTheme(parentItemList)!.MessagesMultilineTimeColor;
                }
                else
                {
                    e.Color = PaintUtils.GetCategorizableItemColorForDataGrid(item, parentItemList.Folder, parentControl.DataGrid.BackColor, e.Color);
                }
            }
        }

        /// <summary>
        /// Widens the category cell for attendee chips, only for the category column of a task with
        /// attendees in a multiline grid. A base result that is already compact gains one scaled
        /// 16px icon width. Otherwise each attendee adds the icon width plus its text width plus
        /// 16. For example, base 100, icon 16 and two addresses 50 wide give 100+82+82=264; with
        /// 200 available the cell turns compact and the width becomes 116.
        /// </summary>
        protected override void GetCategoriesPreferredWidth(DataGridColumn column, Graphics gr, object item, int availableSpace, out int preferredWidth, out bool compact)
        {
            base.GetCategoriesPreferredWidth(column, gr, item, availableSpace, out preferredWidth, out compact);
            if (!(column.Name == CATEGORY_COLUMN_NAME) || !(item is TaskItem taskItem) || !((IEnumerable<global::MailClient.Schedule.Attendee.Attendee>)taskItem.Attendees).Any() || !parentControl.DataGrid.MultiLine)
            {
                return;
            }
            List<global::MailClient.Schedule.Attendee.Attendee> list = ((IEnumerable<global::MailClient.Schedule.Attendee.Attendee>)taskItem.Attendees).ToList();
            if (compact)
            {
                preferredWidth += parentItemList.Scale(16);
                return;
            }
            // The font is created once at 90 percent of the list font size and is shared with
            // DrawCategories.
            if (categoryFont == null)
            {
                categoryFont = FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);
            }
            int num = parentItemList.Scale(16);
            int num2 = preferredWidth;
            foreach (global::MailClient.Schedule.Attendee.Attendee item2 in list)
            {
                // An absolute mailto URI has its first seven characters, the "mailto:" prefix, cut
                // off; other addresses are shown as written.
                string text = (item2.AttendeeAddress.IsAbsoluteUri && item2.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase)) ? item2.AttendeeAddress.OriginalString.Substring(7) : item2.AttendeeAddress.OriginalString;
                int width = TextRenderer.MeasureText(gr, text, categoryFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width;
                width += 16;
                num2 += num + width;
                // Measuring stops at the first overflow, since the compact decision below needs
                // only to know that the space is exceeded.
                if (num2 > availableSpace)
                {
                    break;
                }
            }
            compact = availableSpace < num2;
            if (!compact)
            {
                preferredWidth = num2;
            }
            else
            {
                preferredWidth += num;
            }
        }

        /// <summary>
        /// The base class draws the categories first and returns in xPos where they end. Attendees
        /// are then drawn from that point, either as separate chips or, in compact mode or when the
        /// chips would pass the cell's right edge, as one person icon.
        /// </summary>
        protected override void DrawCategories(DrawDataGridCellEventArgs e, out int xPos)
        {
            // Draws a scaled 12px person outline centered vertically at the left of the bounds,
            // recolored from black to the cell's text color.
            void DrawCompactAttendees(Rectangle bounds)
            {
                int num = parentItemList.Scale(12);
                Rectangle rect = new Rectangle(bounds.X, bounds.Top + (bounds.Height - num) / 2 + 1, num, num);
                global::System.Drawing.Image suitableImageForSizeRecolored = global::MailClient.MultiResImageResources.UserOutline.GetSuitableImageForSizeRecolored(null, new Size(num, num), Color.Black, e.TextColor);
                e.Graphics.DrawImage(suitableImageForSizeRecolored, rect);
            }

            base.DrawCategories(e, out xPos);
            if (!(e.BoundObject is TaskItem taskItem) || !((IEnumerable<global::MailClient.Schedule.Attendee.Attendee>)taskItem.Attendees).Any() || !parentControl.DataGrid.MultiLine)
            {
                return;
            }
            List<global::MailClient.Schedule.Attendee.Attendee> list = ((IEnumerable<global::MailClient.Schedule.Attendee.Attendee>)taskItem.Attendees).ToList();
            if (!base.UseCompactCategories)
            {
                int num = parentItemList.Scale(16);
                if (categoryFont == null)
                {
                    categoryFont = FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);
                }
                int num2 = xPos;
                int num3 = 0;
                // Caches each measured width by address text so the drawing loop reuses it.
                // Duplicate addresses share one entry, which holds the same width.
                Dictionary<string, int> dictionary = new Dictionary<string, int>();
                foreach (global::MailClient.Schedule.Attendee.Attendee item in list)
                {
                    string text = (item.AttendeeAddress.IsAbsoluteUri && item.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase)) ? item.AttendeeAddress.OriginalString.Substring(7) : item.AttendeeAddress.OriginalString;
                    Size size = TextRenderer.MeasureText(e.Graphics, text, categoryFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                    int width = size.Width;
                    dictionary[text] = width;
                    num3 += num + width;
                    // Stops measuring once the chips would run past the cell's right edge; the
                    // check after the loop then chooses the compact icon.
                    if (num3 + num2 > e.ClientBounds.Right)
                    {
                        break;
                    }
                }
                if (num3 + num2 > e.ClientBounds.Right)
                {
                    Rectangle clientBounds = e.ClientBounds;
                    clientBounds.X = xPos;
                    DrawCompactAttendees(clientBounds);
                    return;
                }
                // Anti-aliasing smooths the rounded chip borders, and the previous mode is
                // restored after the loop.
                SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // This loop runs only when the measuring loop did not break, so every address has
                // a dictionary entry.
                foreach (global::MailClient.Schedule.Attendee.Attendee item2 in list)
                {
                    string text2 = (item2.AttendeeAddress.IsAbsoluteUri && item2.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase)) ? item2.AttendeeAddress.OriginalString.Substring(7) : item2.AttendeeAddress.OriginalString;
                    int num4 = categoryFont.Height + 2;
                    // Chip width is the measured text plus 16 of padding plus the scaled icon
                    // space; chip height is the font height plus 2, centered vertically.
                    int num5 = dictionary[text2] + 16 + num;
                    Rectangle rectangle3 = new Rectangle(num2, e.ClientBounds.Y + (e.ClientBounds.Height - num4) / 2, num5, num4);
                    // The icon sits 8px inside the chip, and the text is centered in the area to
                    // the right of the icon space.
                    DrawCompactAttendees(new Rectangle(rectangle3.X + 8, rectangle3.Top, rectangle3.Width, rectangle3.Height - 1));
                    ExtendedGraphics.DrawRoundRectangle(e.Graphics, Pens.Gray, rectangle3.X, rectangle3.Y, rectangle3.Width, rectangle3.Height - 1, 50);
                    Rectangle bounds2 = new Rectangle(rectangle3.X + num, rectangle3.Y, rectangle3.Width - num, rectangle3.Height);
                    global::MailClient.Common.UI.TextRendererEx.DrawText(e.Graphics, text2, categoryFont, bounds2, e.TextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding);
                    // Chips are placed left to right with a 4px gap.
                    num2 += rectangle3.Width + 4;
                }
                e.Graphics.SmoothingMode = smoothingMode;
            }
            else
            {
                // In compact category mode only the single attendee icon is drawn, right after the
                // categories.
                Rectangle clientBounds2 = e.ClientBounds;
                clientBounds2.X = xPos;
                DrawCompactAttendees(clientBounds2);
            }
        }


        #endregion
    }
}

/*
 * Part of the to-do sidebar box: it builds and caches small row icons for calendar events, mails
 * and tasks, custom-draws the summary column of its data grid with a gray date suffix, and handles
 * grid and context-menu events. Icons are kept in dictionaries keyed by color, size and day or
 * flag state, so each combination is rendered once and reused on later paints. The draw-cell
 * handler takes the date text from the sort column's group intervals, GetShortDateString and
 * GetDateFormat. Menu handlers write status, attendee state, due date or folder choice to
 * ActiveItems or to settings, and a confirmed folder choice reloads the grid.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.Filters;
using MailClient.Mail;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Schedule;
using MailClient.Schedule.Task;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Schedule;
using MailClient.Utils;

#endregion

namespace MailClient.UI.Controls.RightSpine
{
    public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable, ISidebarDatagridContainer
    {
        /// <summary>
        /// Returns a calendar icon with the event's day of month drawn into it, tinted by folder or
        /// category color. Uncolored events get a fixed gray version.
        /// </summary>
        private Image GetCalendarIcon(EventItem evnt, Size size)
        {
            // Color.Empty stays the marker for "no color" and selects the gray branch further
            // down.
            Color color = Color.Empty;
            // Merged records always take the folder color. Other events take the folder color when
            // category colors are off or the event has no category, and otherwise the first
            // display category. OR-ing with 0xff000000 forces full alpha, so folder value 0x3366CC
            // becomes opaque 0xFF3366CC.
            if (evnt.Flags.HasFlag(RepositoryItemFlags.MergedRecords))
                color = evnt.Folder.Color != null 
                    ? Color.FromArgb(((Int32)evnt.Folder.Color) | unchecked((Int32)0xff000000)) 
                    : Color.Empty;
            else if (!ShoudUseCategoryColors() || !evnt.HasCategory)
                color = evnt.Folder.Color != null
                    ? Color.FromArgb(((Int32)evnt.Folder.Color) | unchecked((Int32)0xff000000))
                    : Color.Empty;
            else
            {
                // Categories whose name starts with a backslash are skipped. If none is left, the
                // color falls back to Empty.
                CategoryItem firstCategory =
                    MailClient.UI.Categories.CommonOperations
                        .GetDisplayCategories(evnt)
                        .FirstOrDefault(c => !c.Name.StartsWith("\\"));
                color = firstCategory?.GetDrawingColor() ?? Color.Empty;
            }
            // An empty color gives an empty identifier, so the key reads like
            // "colorpreset__16x16".
            String colorIdentificator = color != Color.Empty ? color.ToString() : string.Empty;
            //Key to cache of bitmap calendar event icon
            String key = $"colorpreset_{colorIdentificator}_{size.Width}x{size.Height}";
            // The day-of-month suffix separates the final images, for example "..._16x16_7" for
            // the 7th. The undated base image is cached under the shorter key, so each color and
            // size is recolored once and only the day text is drawn again per day.
            String keyDay = key + "_" + evnt.StartLocal.Day.ToString();
            if (color != Color.Empty)
            {
                Image image;
                // First look for the finished image with the day already drawn.
                if (!calendarDayImages.TryGetValue(keyDay, out image))
                {
                    // Then look for the recolored base for this color and size, and create it only
                    // on a miss.
                    if (!calendarImages.TryGetValue(key, out image))
                    {
                        image = MultiResImageResources.AgendaNoDay.GetSuitableImageForSizeRecolored(null, size, Color.Black, color);
                        calendarImages.Add(key, image);
                    }
                    // The day number is drawn into a new image built from the cached base and
                    // cached under keyDay.
                    image = PaintUtils.DrawTextIntoCalendarBitmap(image, evnt.StartLocal.Day.ToString(), color, this.Font);
                    calendarDayImages.Add(keyDay, image);
                }
                return image;
            }
            else
            {
                // Uncolored events share one gray image per size and day under keyDay with an
                // empty identifier. No base image is cached in this branch.
                Image image;
                if (!calendarDayImages.TryGetValue(keyDay, out image))
                {
                    Color fillColor = Color.FromArgb(180, 180, 180);
                    image = PaintUtils.DrawTextIntoCalendarBitmap(MultiResImageResources.AgendaNoDay.GetSuitableImageForSizeRecolored(null, size, Color.Black, fillColor), evnt.StartLocal.Day.ToString(), fillColor, this.Font);
                    calendarDayImages.Add(keyDay, image);
                }
                return image;
            }
        }

        /// <summary>
        /// Returns a mail icon that combines the reply/forward/read state with the color of the
        /// first display category. Results are cached per flag set, category color and size in
        /// mailColorFlagIconCache.
        /// </summary>
        private Image GetMailIcon(MailItem mail, Size size)
        {
            CategoryItem firstCategory =
                    MailClient.UI.Categories.CommonOperations
                        .GetDisplayCategories(mail)
                        .FirstOrDefault(c => !c.Name.StartsWith("\\"));

            String sizeIdentificator = $"_{size.Width}x{size.Height}";
            //Key to cache of bitmap mail event icon, flag and category color
            String key = mail.ActionFlags.ToString() + (firstCategory != null ? "_" + firstCategory.Color.ToString() : string.Empty) + sizeIdentificator;
            // Non-category icons are tinted with the active theme's grid tint color.
            Color defaultColor = ThemeManager.Instance.GetActiveTheme(this).MainFormGridImageTintColor;
            Image image;
            if (!mailColorFlagIconCache.TryGetValue(key, out image))
            {
                Image imageFlag;
                bool needCategoryMerge = true;
                // Only exact flag combinations match. The read bit alone gives the plain mail
                // icon, and forwarded, replied or both give their icon whether read or not. Any
                // other combination, including no flags, takes the unread marker.
                switch (mail.ActionFlags)
                {
                    case MailFlags.ReadFlag:
                        imageFlag = MultiResImageResources.Mail.GetSuitableImageForSizeRecolored(null, size, Color.Black, defaultColor);
                        needCategoryMerge = false;
                        break;
                    case MailFlags.ForwardedFlag:
                    case MailFlags.ForwardedFlag | MailFlags.ReadFlag:
                        imageFlag = MultiResImageResources.AgendaForward.GetSuitableImageForSizeRecolored(null, size, Color.Black, defaultColor);
                        break;
                    case MailFlags.RepliedFlag:
                    case MailFlags.RepliedFlag | MailFlags.ReadFlag:
                        imageFlag = MultiResImageResources.AgendaReply.GetSuitableImageForSizeRecolored(null, size, Color.Black, defaultColor);
                        break;
                    case MailFlags.RepliedFlag | MailFlags.ForwardedFlag:
                    case MailFlags.RepliedFlag | MailFlags.ForwardedFlag | MailFlags.ReadFlag:
                        imageFlag = MultiResImageResources.AgendaBoth.GetSuitableImageForSizeRecolored(null, size, Color.Black, defaultColor);
                        break;
                    default:
                        // The unread artwork is recolored from this orange only when the theme's
                        // unread marker color differs from it. Otherwise the stock image is used
                        // as is.
                        Color colorMailUnread = Color.FromArgb(255, 148, 0);
                        if (!ThemeManager.Instance.GetActiveTheme(this).MessagesUnreadMarkerColor.ARGBEquals(colorMailUnread))
                        {
                            // The recolored unread image is created on first need and kept in a
                            // single field.
                            if (recoloredUnreadImg == null)
                                recoloredUnreadImg = MultiResImageResources.AgendaUnread.GetSuitableImageForSizeRecolored(null, size, colorMailUnread, ThemeManager.Instance.GetActiveTheme(this).MessagesUnreadMarkerColor);
                            imageFlag = recoloredUnreadImg;
                        }
                        else
                            imageFlag = MultiResImageResources.AgendaUnread.GetSuitableImageForSize(size);
                        break;
                }
                //Combine flag and category icon - icon created by merging two images
                if (needCategoryMerge)
                {
                    if (firstCategory != null)
                    {
                        // The category-colored base is cached per category color and size in
                        // mailOverlayColorIconCache, separately from the final combined icon.
                        if (!mailOverlayColorIconCache.TryGetValue(firstCategory.Color.ToString() + sizeIdentificator, out image))
                        {
                            image = CommonPaintUtils.RecolorImage(MultiResImageResources.AgendaMail.GetSuitableImageForSize(size),
                                Color.Black,
                                firstCategory.GetDrawingColor()
                            );
                            mailOverlayColorIconCache.Add(firstCategory.Color.ToString() + sizeIdentificator, image);
                        }
                    }
                    else
                        image = MultiResImageResources.AgendaMail.GetSuitableImageForSizeRecolored(null, size, Color.Black, defaultColor);
                    image = CommonPaintUtils.Combine(image, imageFlag);
                }
                else if (firstCategory != null)
                {
                    if (!mailColorIconCache.TryGetValue(firstCategory.Color.ToString() + sizeIdentificator, out image))
                    {
                        image = CommonPaintUtils.RecolorImage(imageFlag,
                            defaultColor,
                            firstCategory.GetDrawingColor()
                        );
                        mailColorIconCache.Add(firstCategory.Color.ToString() + sizeIdentificator, image);
                    }
                }
                else    //Only flag icon (mail without category)
                    image = (Bitmap)imageFlag.Clone();
                // Every branch ends by caching the result under the full key, so later calls with
                // the same flags, color and size return at the TryGetValue above.
                mailColorFlagIconCache.Add(key, image);
            }
            return image;
        }

        /// <summary>
        /// Task icons are not cached here. The gray tick is recolored from its gray to the first
        /// category color, or returned unchanged when no usable category exists.
        /// </summary>
        private Image GetTaskIcon(TaskItem task, Size size)
        {
            CategoryItem firstCategory = MailClient.UI.Categories.CommonOperations
                        .GetDisplayCategories(task)
                        .FirstOrDefault(c => !c.Name.StartsWith("\\"));
            return firstCategory != null
                ? MultiResImageResources.TickGray.GetSuitableImageForSizeRecolored(null, size,
                    Color.FromArgb(180, 180, 180),
                    firstCategory.GetDrawingColor()
                )
                : MultiResImageResources.TickGray.GetSuitableImageForSize(size);
        }

        /// <summary>
        /// The default passed to the settings lookup depends on the branding feature flag. The
        /// method returns true only when the stored value is one of the two known strings, and
        /// false for any other value.
        /// </summary>
        private bool ShoudUseCategoryColors()
        {
            string useCategoryColors = BrandingUtils.Features.HasFlag(ApplicationFeatures.UsePrimarilyColorOfCalendar)
                ? "CalendarThenCategory"
                : "CategoryThenCalendar";

            String colors = Program.Settings.GetCalendarSourceOfColor(useCategoryColors);
            if (colors == "CategoryThenCalendar" || colors == "CalendarThenCategory")
                return true;

            return false;
        }
        
        /// <summary>
        /// Repaints the previous and new hovered rows and the focused row, if any. Update then
        /// forces the invalidated areas to paint right away instead of waiting for the next paint
        /// cycle.
        /// </summary>
        private void controlDataGrid_HoveredRowChanged(
            object sender,
            DataGridHoveredRowChangedEventArgs e
        )
        {
            DataGrid.InvalidateWithCheck(e.OldHoveredRow);
            DataGrid.InvalidateWithCheck(e.HoveredRow);
            if (DataGrid.FocusedRow != -1)
                DataGrid.InvalidateWithCheck(DataGrid.FocusedRow);
            DataGrid.Update();
        }

        /// <summary>
        /// Draws the summary column itself, with the summary text followed by a gray parenthesized
        /// date. It also suppresses drawing for the header row (index -1) and leaves every other
        /// column to default drawing.
        /// </summary>
        private void controlDataGrid_DrawCell(
            object sender,
            DrawDataGridCellEventArgs e
        )
        {
            //summary column
            if (e.Column == summaryColumn && e.RowIndex >= 0)
            {
                ITodoItem item = (ITodoItem)e.BoundObject.EnsureNotNull();
                Boolean groupSameDate = false;
                // With grouping on, this finds which group interval of the sort column the due
                // date falls into, using received-date comparison. With grouping off the result is
                // -1.
                int interval = DataGrid.SortColumn.UseGroups
                    ? DataGrid.FindGroupInterval(item.Due, (a, b) => MailSort.ReceivedDate.CompareValues((IComparable)a, (IComparable)b))
                    : -1;
                // Requiring interval > 0 guarantees a previous interval exists to compare against.
                if (interval > 0)
                {
                    GroupInterval prevInterval = DataGrid.SortColumn.GroupIntervals[interval - 1];
                    GroupInterval currentInterval = DataGrid.SortColumn.GroupIntervals[interval];

                    if (prevInterval.UpperBoundary != null
                        && currentInterval.UpperBoundary != null)
                    {
                        // If two adjacent group upper boundaries are at most one day apart, the
                        // group covers a single day. For example, boundaries at today 00:00 and
                        // tomorrow 00:00 differ by 1, so groupSameDate becomes true.
                        Double difference = ((DateTime)currentInterval.UpperBoundary -
                                             (DateTime)prevInterval.UpperBoundary).TotalDays;
                        if (difference <= 1)
                            groupSameDate = true;
                    }
                }
                // dueToday holds inside a single-day group or when the due date is today. allDay
                // is forced false for date-only items. dueTomorrow, which is passed on as "include
                // the date", is true only outside single-day groups for items not due today.
                Boolean dueToday = (!groupSameDate && item.Due.Date.Equals(DateTime.Today)) || groupSameDate;
                Boolean allDay = item.DateOnly ? false : dueToday;
                Boolean dueTomorrow = !groupSameDate && !item.Due.Date.Equals(DateTime.Today);

                Boolean noYear = false;
                String shortDateString = null;
                String shortDateString2 = null;
                // DateTime.MinValue means no due date. Both strings then stay null and no detail
                // is drawn.
                if (item.Due != DateTime.MinValue)
                {
                    // The year is omitted only when the due date, and Date2 if set, fall in the
                    // current year.
                    noYear = item.Due.Year.Equals(DateTime.Now.Year);
                    if (item.Date2 != DateTime.MinValue)
                    {
                        if (!item.Date2.Year.Equals(DateTime.Now.Year))
                            noYear = false;

                        // Date2 is read as an exclusive end, so one millisecond is subtracted to
                        // find the last included day. For example, Due 3 May 09:00 and Date2 4 May
                        // 00:00 give 3 May, the same day. A full range is formatted only when the
                        // days differ, or when the date is shown and allDay is false.
                        if (item.Due.Date != item.Date2.AddMilliseconds(-1).Date ||
                            (dueTomorrow && !allDay))
                        {
                            // The range end is moved back one tick so an end at midnight displays
                            // as the previous day.
                            shortDateString = new DateTimeRange(
                                item.Due,
                                item.Date2.AddTicks(-1)
                            ).ToString(
                            #region correct language
                                formatProvider: null,
                                GetDateFormat(noYear),
                                false
                            #endregion
                            );
                        }
                        else
                        {
                            // For a same-day span, the end is formatted on its own and later
                            // joined as "start - end".
                            shortDateString2 =
                                GetShortDateString(item.Date2, dueTomorrow, allDay, noYear);
                        }
                    }

                    // Single dates, and spans that did not build a range, fall back to formatting
                    // just the due date.
                    if (shortDateString == null)
                    {
                        shortDateString = GetShortDateString(
                            item.Due,
                            dueTomorrow,
                            allDay,
                            noYear
                        );
                    }
                }

                String detailString;
                if (!String.IsNullOrEmpty(shortDateString))
                {
                    if (!String.IsNullOrEmpty(shortDateString2))
                        detailString = String.Format("{0} - {1}", shortDateString, shortDateString2);
                    else
                        detailString = shortDateString;
                }
                else
                    detailString = null;

                // Tasks never show the date suffix, whatever was computed above.
                if (item is TaskItem)
                    detailString = null;

                // The background is filled here because the cell is marked handled and default
                // drawing will not run.
                e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);

                // A blank or whitespace-only summary is replaced by the localized "no title" text.
                String summaryString = item.Summary.Trim();
                if (summaryString == String.Empty)
                    summaryString = MailClient.Resources.UI_base.NoTitle;

                var flags =
                    TextFormatFlags.NoPadding |
                    TextFormatFlags.EndEllipsis |
                    TextFormatFlags.NoPrefix |
                    TextFormatFlags.SingleLine |
                    TextFormatFlags.VerticalCenter;

                TextRendererEx.DrawText(e.Graphics, summaryString, e.Font, e.ClientBounds, e.TextColor, flags);
                if (detailString != null)
                {
                    var grayFlags =
                        TextFormatFlags.NoPadding |
                        TextFormatFlags.SingleLine |
                        TextFormatFlags.VerticalCenter;

                    detailString = String.Format("({0})", detailString);

                    // The summary is measured with the same flags it was drawn with, so the detail
                    // starts 6 scaled pixels after the visible text.
                    Size textSize = TextRenderer.MeasureText(e.Graphics, summaryString, e.Font, e.ClientBounds.Size, flags);

                    Color grayColor = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineTimeColor;
                    // When the summary fills or exceeds the cell, the date suffix is not drawn.
                    // The detail flags have no ellipsis, so a long suffix is clipped at the cell
                    // edge.
                    if (textSize.Width < e.ClientBounds.Width)
                    {
                        int x = e.ClientBounds.Left + textSize.Width + ScaleUtils.Scale(this, 6);
                        Rectangle rectangle = new Rectangle(x, e.ClientBounds.Y,
                                                               e.ClientBounds.Right - x, e.ClientBounds.Height);

                        TextRendererEx.DrawText(e.Graphics, detailString, e.Font, rectangle, grayColor, grayFlags);
                    }
                }
                e.Handled = true;
            }
            else if (e.RowIndex == -1)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }

        }

        /// <summary>
        /// Returns the date alone, the date followed by a second copy in the same format, a
        /// time-only string from DateTimeUtils, or null when neither flag is set.
        /// </summary>
        private String GetShortDateString(DateTime date, Boolean includeDate, Boolean includeTime, Boolean noYear)
        {
            if (includeDate)
            {
                String dateFormat = GetDateFormat(noYear);

                if (includeTime)
                    return String.Format(
                        "{0} {1}",
                        date.ToSafeString(dateFormat),
                        date.ToSafeString(dateFormat)
                    );
                else
                    return date.ToSafeString(dateFormat);
            }
            else
            {
                if (includeTime)
                    return DateTimeUtils.ToShortTimeString(date);
                else return null;
            }
        }

        /// <summary>
        /// Inside the current year, the culture's month-day pattern is used, with "dd MMMM"
        /// rewritten to "d. MMMM". Otherwise the standard "d" short-date pattern is used.
        /// </summary>
        private String GetDateFormat(Boolean noYear)
        {
            if (noYear)
            {
                String format = DateTimeUtils.CurrentDateTimeFormat.MonthDayPattern;
                if (format.Equals("dd MMMM"))
                    return "d. MMMM";
                else
                    return format;
            }
            else
                return "d";
        }
        #region Menu Item : Options
        /// <summary>
        /// Syncs the Options menu checks with the grid and settings each time it opens. All three
        /// due-date items are cleared first, so a setting outside the three cases leaves none
        /// checked.
        /// </summary>
        private void contextMenuOptions_Opening(object sender, CancelEventArgs e)
        {
            menuItem_Options_ShowGroups.Checked = controlDataGrid.UseGroups;

            menuItem_Options_TaskDueDate_Today.Checked = false;
            menuItem_Options_TaskDueDate_Tomorrow.Checked = false;
            menuItem_Options_TaskDueDate_Someday.Checked = false;

            switch (Program.Settings.AgendaDefaultTaskDueDateOption)
            {
                case AgendaDefaultTaskDueDateOption.Today:
                    menuItem_Options_TaskDueDate_Today.Checked = true;
                    break;
                case AgendaDefaultTaskDueDateOption.Tomorrow:
                    menuItem_Options_TaskDueDate_Tomorrow.Checked = true;
                    break;
                case AgendaDefaultTaskDueDateOption.Someday:
                    menuItem_Options_TaskDueDate_Someday.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Stores the new default due date for tasks, then cancels any row being edited or added in
        /// the grid.
        /// </summary>
        private void menuItem_Options_TaskDueDate_Today_Click(
            Object sender,
            EventArgs e
        )
        {
            Program.Settings.AgendaDefaultTaskDueDateOption = AgendaDefaultTaskDueDateOption.Today;
            DataGrid.CancelEditingOrAddingARow();
        }

        private void menuItem_Options_TaskDueDate_Tomorrow_Click(
            Object sender,
            EventArgs e
        )
        {
            Program.Settings.AgendaDefaultTaskDueDateOption = AgendaDefaultTaskDueDateOption.Tomorrow;
            DataGrid.CancelEditingOrAddingARow();
        }

        private void menuItem_Options_TaskDueDate_Someday_Click(
            Object sender,
            EventArgs e
        )
        {
            Program.Settings.AgendaDefaultTaskDueDateOption = AgendaDefaultTaskDueDateOption.Someday;
            DataGrid.CancelEditingOrAddingARow();
        }
        #endregion
        #region Menu Item : Choose Folders
        /// <summary>
        /// Opens the folder picker with the current to-do folders preselected. On OK it writes
        /// ExcludeFromToDo for every folder the picker lists and reloads the grid.
        /// </summary>
        private void chooseFoldersToolStripMenuItem_Click(
            object sender,
            EventArgs e
        )
        {
            using (var formSelectFolder = new formSelectFolder(
                new formSelectFolder.FormSelectFolderOptions()
                {
                    FolderType = MailClient.Storage.Application.FolderType.Agenda,
                    Checkboxes = true,
                    CheckSubfolders = true,
                    DefaultTypeOnly = true,
                    ShowArchive = true,
                    ShowReadOnlyAccounts = true
                }))
            {
                List<Folder> selectedFolders = new List<Folder>();

                foreach (Folder folder in formSelectFolder.Folders)
                {
                    // Default-type folders and Drafts and Templates are never preselected, even
                    // when they are not excluded.
                    if (!folder.ExcludeFromToDo
                        && folder.Type != FolderType.DefaultType
                        && folder.SpecialType != SpecialFolderType.Drafts && folder.SpecialType != SpecialFolderType.Templates)
                        selectedFolders.Add(folder);
                }

                formSelectFolder.SelectedFolders = selectedFolders;

                if (formSelectFolder.ShowDialog() == DialogResult.OK)
                {
                    // choosingFolders is set only for the span of the SetDataSourceAsync call.
                    choosingFolders = true;
                    // The dictionary only serves as a lookup set. Add throws if SelectedFolders
                    // holds the same folder twice.
                    Dictionary<Folder, Object> selectedFoldersDict = new Dictionary<Folder, Object>();
                    foreach (Folder folder in formSelectFolder.SelectedFolders)
                    {
                        selectedFoldersDict.Add(folder, null);
                    }

                    foreach (Folder folder in formSelectFolder.Folders)
                        folder.ExcludeFromToDo = !selectedFoldersDict.ContainsKey(folder);

                    SetDataSourceAsync(true);
                    choosingFolders = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Pushes the focused item to the sidebar only while this control holds focus and a sidebar
        /// is attached. Only contacts and mails are forwarded, so focusing an event or task leaves
        /// the sidebar unchanged.
        /// </summary>
        private void controlDataGrid_FocusedIndexChanged(
            object sender,
            DataGridFocusedIndexChangedEventArgs e
        )
        {
            if (this.ContainsFocus
                && Sidebar != null)
            {
                if (DataGrid.FocusedItem is IContact
                    || DataGrid.FocusedItem is IMail)
                {
                    Sidebar.BoundObject = DataGrid.FocusedItem;
                }
            }
        }

        /// <summary>
        /// A click on the completed column refreshes the details manager unless the box is
        /// read-only. The refresh is posted from a thread-pool task back to the UI thread, so it
        /// runs outside this click handler.
        /// </summary>
        private void controlDataGrid_CellClicked(
            object sender,
            DataGridCellClickedEventArgs e
        )
        {
            if (e.Column == completedColumn)
            {
                if (!ReadOnly)
                {
                    Task.Run(() =>
                    {
                        this.SafeInvoke(() =>
                        {
                            if (toDoDetailsManager != null)
                                toDoDetailsManager.Update();
                        });
                    });
                }
            }
        }
        
        /// <summary>
        /// The attendee reply is applied to both the selected events and the selected tasks.
        /// </summary>
        private void menuItem_Context_Accepted_Click(
            object sender,
            EventArgs e
        )
        {
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<EventItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Accepted);
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<TaskItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Accepted);
        }

        private void menuItem_Context_Declined_Click(
            object sender,
            EventArgs e
        )
        {
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<EventItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Declined);
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<TaskItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Declined);
        }

        private void menuItem_Context_Tentative_Click(
            object sender,
            EventArgs e
        )
        {
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<EventItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Tentative);
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<TaskItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Tentative);
        }

        /// <summary>
        /// Completed and in-process attendee states are applied to selected tasks only.
        /// </summary>
        private void menuItem_Context_Completed_Click(
            object sender,
            EventArgs e
        )
        {
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<TaskItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.Completed);
        }

        private void menuItem_Context_InProgress_Click(
            object sender,
            EventArgs e
        )
        {
            MailClient.UI.Schedule.CommonOperations.AttendeeSetState(ActiveItems.OfType<TaskItem>(), MailClient.Schedule.Attendee.StandardAttendeePartStatus.InProcess);
        }

        /// <summary>
        /// Contacts show the next occurrence of their due date relative to currentToday. Every
        /// other bound object is cast to ITodoItem and shows its raw Due value.
        /// </summary>
        private void controlDataGrid_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
        {
            ContactItem contactItem = e.BoundObject as ContactItem;
            if (contactItem != null)
                e.Value = ContactSort.GetNextDate(currentToday, contactItem.Due);
            else
                e.Value = ((ITodoItem)e.BoundObject).Due;
        }

        /// <summary>
        /// Only the summary column of categorizable items gets a category-derived foreground color,
        /// computed against the grid's back color, with the incoming color as fallback.
        /// </summary>
        private void controlDataGrid_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
        {
            if (e.Column == summaryColumn)
            {
                if (e.BoundObject is ICategorizableItem)
                {
                    e.Color = PaintUtils.GetCategorizableItemColorForDataGrid((ICategorizableItem)e.BoundObject,
                        null,
                        controlDataGrid.BackColor, e.Color);
                }
            }
        }

        #region Menu Item : Status
        #region NotStarted
        /// <summary>
        /// ToList snapshots the selection before item properties change while the loop runs.
        /// </summary>
        private void menuItem_Context_Status_NotStarted_Click(
            object sender,
            EventArgs e
        )
        {
            foreach (TaskItem taskItem in ActiveItems.OfType<TaskItem>().ToList())
                taskItem.UserStatus = ScheduleStatus.NotStarted;
        }
        #endregion
        #region InProgress
        private void menuItem_Context_Status_InProgress_Click(
            object sender,
            EventArgs e
        )
        {
            foreach (TaskItem taskItem in ActiveItems.OfType<TaskItem>().ToList())
                taskItem.UserStatus = ScheduleStatus.InProgress;
        }
        #endregion
        #region Completed
        /// <summary>
        /// Completion is set through ITodoItem.IsCompleted for every selected item, not only for
        /// tasks.
        /// </summary>
        private void menuItem_Context_Status_Completed_Click(
            object sender,
            EventArgs e
        )
        {
            foreach (ITodoItem toDoItem in ActiveItems.ToList())
            {
                toDoItem.IsCompleted = true;
            }
        }
        #endregion
        #region Deferred
        private void menuItem_Context_Status_Deferred_Click(
            object sender,
            EventArgs e
        )
        {
            foreach (TaskItem taskItem in ActiveItems.OfType<TaskItem>().ToList())
                taskItem.UserStatus = ScheduleStatus.Deferred;
        }
        #endregion
        #region WaitingOnSomeoneElse
        private void menuItem_Context_Status_WaitingOnSomeoneElse_Click(
            object sender,
            EventArgs e
        )
        {
            foreach (TaskItem taskItem in ActiveItems.OfType<TaskItem>().ToList())
                taskItem.UserStatus = ScheduleStatus.WaitingOnAnotherPerson;
        }
        #endregion
        #endregion

        /// <summary>
        /// Checks a status item only when all selected tasks share one status. If no tasks are
        /// selected, the loop never runs, scheduleStatus stays NotStarted and differentStatus stays
        /// false, so NotStarted is shown checked.
        /// </summary>
        private void menuItem_Context_Status_DropDownOpening(object sender, EventArgs e)
        {
            ScheduleStatus scheduleStatus = ScheduleStatus.NotStarted;
            Boolean firstSelected = true;
            Boolean differentStatus = false;

            foreach (TaskItem taskItem in ActiveItems.OfType<TaskItem>().ToList())
            {
                if (firstSelected)
                {
                    scheduleStatus = taskItem.Status;
                    firstSelected = false;
                }
                else
                {
                    if (taskItem.Status != scheduleStatus)
                    {
                        differentStatus = true;
                        break;    
                    }
                }
            }

            menuItem_Context_Status_NotStarted.Checked = (!differentStatus && scheduleStatus == ScheduleStatus.NotStarted);              
            menuItem_Context_Status_InProgress.Checked = (!differentStatus && scheduleStatus == ScheduleStatus.InProgress);
            menuItem_Context_Status_Completed.Checked = (!differentStatus && scheduleStatus == ScheduleStatus.Completed);
            menuItem_Context_Status_Deferred.Checked = (!differentStatus && scheduleStatus == ScheduleStatus.Deferred);
            menuItem_Context_Status_WaitingOnSomeoneElse.Checked = (!differentStatus && scheduleStatus == ScheduleStatus.WaitingOnAnotherPerson);
        }
        #region Calendar

        /// <summary>
        /// Sets the end of every selected task to the chosen start date, marked as local time, and
        /// then closes the context menu.
        /// </summary>
        private void contextMenuCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            foreach (ITask task in ActiveItems.OfType<ITask>().ToList())
                task.EndLocal = DateTime.SpecifyKind(e.Start, DateTimeKind.Local);
            this.menuStripContext.Close();
        }

        #endregion
    }
}

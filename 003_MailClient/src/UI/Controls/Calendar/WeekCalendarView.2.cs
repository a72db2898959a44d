/*
 * Drives the week and day calendar layouts: it works out which days are visible and merges them
 * into query intervals, snaps selected times to the grid, and sizes the scrollable hour area and
 * its scrollbar. It also handles focus loss, folder changes, resize, painting and printing. It
 * manages the inline caption text box, maps clicks to character positions in event captions, and
 * keeps a colour preset and dashed border pen in step with the event being drawn. Mode, TextBox,
 * currentColors, visibleDays, paintOptions, virtualHeight and weekStartHour are shared between
 * these methods. PaintToPrinter sets paintOptions and visibleDays before Draw and clears them
 * afterwards, so screen drawing goes back to the on-screen days.
 */
using MailClient.Common.UI;
using MailClient.Protocols;
using MailClient.Protocols.OnlineMeeting;
using MailClient.QuickActions;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar
{
    public partial class WeekCalendarView : CalendarView, IDisposable
    {

        #region Methods

        #region Util Methods

        /// <summary>
        /// Each visible day becomes an interval from the day to one day and one second later. An
        /// open interval is extended instead of closed only when its End equals the next day
        /// exactly. An empty internalVisibleDays gives an empty array.
        /// </summary>
        public override MailClient.Schedule.Recurrence.TimeInterval[] GenerateVisibleIntervals()
        {
            var result = new List<MailClient.Schedule.Recurrence.TimeInterval>(internalVisibleDays.Count);
            MailClient.Schedule.Recurrence.TimeInterval previousInterval = null;

            foreach (var day in internalVisibleDays)
            {
                if (previousInterval != null && previousInterval.End == day)
                {
                    // On the last representable date, AddDays(1) would throw
                    // ArgumentOutOfRangeException, so the end is clamped to DateTime.MaxValue.
                    previousInterval = new MailClient.Schedule.Recurrence.TimeInterval(previousInterval.Start,
                        (day.Date == DateTime.MaxValue.Date ? DateTime.MaxValue : day.AddDays(1).AddSeconds(1)));
                    continue;
                }
                if (previousInterval != null)
                {
                    result.Add(previousInterval);
                }
                previousInterval = new MailClient.Schedule.Recurrence.TimeInterval(day,
                    (day.Date == DateTime.MaxValue.Date ? DateTime.MaxValue : day.AddDays(1).AddSeconds(1)));
            }
            // The interval still open when the loop ends is added here, because inside the loop an
            // interval is only added once a later day starts a new one.
            if (previousInterval != null)
            {
                result.Add(previousInterval);
            }

            return result.ToArray();
        }

        #endregion


        #region Actions

        /// <summary>
        /// Finishes whatever the view was doing when focus leaves. A new event whose box still
        /// shows only the placeholder is discarded. A typed one is created and selected. An edit in
        /// progress is saved. A resize or move ends the batched update of the selected events.
        /// </summary>
        public override void Leave(object sender, EventArgs e)
        {
            if (Mode == UserMode.InitialEditing)
            {
                if (TextBox.IsPlaceholderActive)
                {
                    Mode = UserMode.Browsing;
                    TextBox.Visible = false;
                    ParentControl.SelectedEvent = null;
                    ParentControl.Invalidate();
                    return;
                }

                // The created event becomes the selection, and RefreshEvents lays it out before
                // the text box is hidden.
                ParentControl.SelectedEvent = CreateNewFromActual();
                RefreshEvents();

                TextBox.Visible = false;
                Mode = UserMode.SelectedExisting;
            }
            else if (Mode == UserMode.Editing)
            {
                SaveActual();
                Mode = UserMode.SelectedExisting;
            }
            else if (Mode == UserMode.ResizingBottom || Mode == UserMode.ResizingUp || Mode == UserMode.Moving)
            {
                ParentControl.SelectedEventsEndUpdate();
                Mode = UserMode.SelectedExisting;
            }
        }

        public override void SelectedDateChanged(DateTime newSelectedDateStart, DateTime newSelectedDateEnd)
        {
            // Only reacts when the parent shows one of the two view types this class handles.
            if (HandledViewType == ParentControl.ActualViewType || HandledViewType2 == ParentControl.ActualViewType)
            {
                if (newSelectedDateStart == newSelectedDateEnd)
                {
                    // A single point is floored to the grid and widened to one grid step. For
                    // example, with GridHeight 30 and 10:47, 647 minutes / 30 = 21.56, truncated
                    // to 21, giving 10:30 to 11:00.
                    DateTime date = newSelectedDateStart.Date.AddMinutes(((int)(newSelectedDateStart.TimeOfDay.TotalMinutes / ParentControl.GridHeight)) * ParentControl.GridHeight);
                    var setSelectedTime = date.AddMinutes(ParentControl.GridHeight);

                    ParentControl.SetSelectedDateInternal(date, setSelectedTime);
                }
                else
                {
                    // Each end of a range is floored to the grid on its own. With grid 15, 09:07
                    // to 14:10 becomes 09:00 to 14:00.
                    ParentControl.SetSelectedDateInternal(newSelectedDateStart.Date.AddMinutes(((int)(newSelectedDateStart.TimeOfDay.TotalMinutes / ParentControl.GridHeight)) * ParentControl.GridHeight),
                                newSelectedDateEnd.Date.AddMinutes(((int)(newSelectedDateEnd.TimeOfDay.TotalMinutes / ParentControl.GridHeight)) * ParentControl.GridHeight));
                }

                // Any open edit is saved or dropped, so the text box does not stay over a slot
                // that belongs to the old date.
                if (Mode == UserMode.Editing)
                {
                    SaveActual();
                    Mode = UserMode.Browsing;
                }
                else if (Mode == UserMode.InitialEditing)
                {
                    TextBox.Visible = false;
                    Mode = UserMode.Browsing;
                    ParentControl.Focus();
                }
                // Unless changingSelectedDate is set, the new selection is stored in
                // markSelectionDate and the visible days are recomputed, with a folder query
                // refresh.
                if (!changingSelectedDate)
                {
                    markSelectionDate = ParentControl.SelectedDate;
                    UpdateWeekStartDate(true, false);
                }
            }
        }

        public void UpdateWeekStartHour()
        {
            if (ParentControl.KeepScrolledOnCurrentTime)
            {
                // Centres the current time in the visible hours. With ShownHours 10 at 14:30 the
                // start is 9.5 hours (09:30). At 03:00 it would be negative, so it is clamped to
                // 0.
                weekStartHour = TimeSpan.FromHours(Math.Max(0, DateTime.Now.TimeOfDay.TotalHours - (ParentControl.ShownHours / 2f)));
            }
        }

        private void SetTextBoxFont()
        {
            // The caption font is only applied once the text box has a window handle.
            if (TextBox.IsHandleCreated)
            {
                TextBox.Font = MailClient.Common.UI.FontCache.GetFontUsedByTextRenderer(fontCaptionSemibold);
            }
        }

        private void ShowTextBox()
        {
            // The font is set after the box is shown and focused, because SetTextBoxFont does
            // nothing until the handle exists.
            TextBox.Visible = true;
            TextBox.Focus();
            SetTextBoxFont();
        }


        /// <summary>
        /// Rebuilds VisibleDays when forced, or when markSelectionDate has left them. With
        /// ShowUpcomingDays the days start today; otherwise they start from the selected week's
        /// first day.
        /// </summary>
        private void UpdateWeekStartDate(bool refreshCollection, bool forceupdate)
        {
            List<DateTime> vDays = new List<DateTime>();

            // A default SelectedDate means nothing is selected, and nothing is recomputed.
            if (ParentControl.SelectedDate != default)
            {
                if (forceupdate || !VisibleDays.Contains(markSelectionDate.Date))
                {
                    DateTime importantDate;
                    if (ParentControl.ShowUpcomingDays)
                        importantDate = DateTime.Now;
                    else
                        importantDate = markSelectionDate;

                    if (actualRealMode == RealMode.Week)
                    {
                        int actualWeekDay = (int)importantDate.DayOfWeek;
                        DateTime startDate;
                        if (ParentControl.ShowUpcomingDays)
                            startDate = importantDate.Date;
                        else
                        {
                            // Steps back to WeekFirstDayOfWeek. For Thursday (4) with a Monday (1)
                            // start, the difference is 3 days. For Tuesday (2) with a Saturday (6)
                            // start, -4 becomes -4 + 7 = 3, back to Saturday.
                            TimeSpan diffTimeSpan = new TimeSpan(actualWeekDay - (int)ParentControl.WeekFirstDayOfWeek, 0, 0, 0);
                            if (diffTimeSpan < TimeSpan.Zero)
                                diffTimeSpan = new TimeSpan(7, 0, 0, 0) + diffTimeSpan;
                            startDate = (importantDate - diffTimeSpan).Date;
                        }
                        // Seven offsets from startDate are tried. When startDate is on
                        // WeekFirstDayOfWeek, day is the DayOfWeek value of startDate + i, used to
                        // index WorkDays. With ShowWorkDaysOnly, non-work days are left out.
                        for (int i = 0; i < 7; i++)
                        {
                            int day = (i + (int)ParentControl.WeekFirstDayOfWeek) % 7;
                            if ((ParentControl.ShowWorkDaysOnly && ParentControl.WorkDays[day]) || !ParentControl.ShowWorkDaysOnly)
                            {
                                try
                                {
                                    vDays.Add(startDate + new TimeSpan(i, 0, 0, 0));
                                }
                                catch (ArgumentOutOfRangeException)
                                {
                                    // Near DateTime.MaxValue the addition overflows, and the week
                                    // is cut short there instead of failing.
                                    break;
                                }
                            }
                        }

                        ParentControl.SetVisibleDays(vDays.ToArray());
                    }
                    else if (actualRealMode == RealMode.Day && !VisibleDays.Contains(markSelectionDate.Date))
                    {
                        vDays.Add(importantDate.Date);
                        ParentControl.SetVisibleDays(vDays.ToArray());
                    }
                    // Any balloon is hidden once the days have been recomputed, and the folder
                    // query is refreshed only when refreshCollection asks for it.
                    ParentControl.BalloonManager.HideBalloon();
                    if (refreshCollection)
                    {
                        ParentControl.UpdateFolderQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns how many grid rows lie between hour labels. skippedHours is how many
        /// label-height lines fit in the visible height, and hourLabels is how many grid rows are
        /// visible.
        /// </summary>
        private int GetSkippingHourLabelRate(CalendarPaintOptions paintOptions = null)
        {
            int result = 1;
            int skippedHours = WeekMainVisibleHeight / fontLabelHours.Height;
            int hourLabels;
            int gridHeight;
            {
                float visibleHoursInSelectedOptions;
                // Print options with their own range use PaintTo minus PaintFrom. Otherwise the
                // visible share of virtualHeight is scaled to DayHours, and a negative height
                // counts as 1 hour.
                if (paintOptions != null && !paintOptions.UseCalendarRange)
                {
                    visibleHoursInSelectedOptions = (float)(paintOptions.PaintTo - paintOptions.PaintFrom).TotalHours;
                }
                else if (WeekMainVisibleHeight >= 0)
                {
                    visibleHoursInSelectedOptions = (float)WeekMainVisibleHeight / virtualHeight * TimeUtils.DayHours;
                }
                else
                {
                    visibleHoursInSelectedOptions = 1;
                }
                
                gridHeight = paintOptions != null ? paintOptions.Granularity : ParentControl.GridHeight;
                hourLabels = (int)(visibleHoursInSelectedOptions
                    * TimeUtils.HourMinutes
                    / gridHeight);
            }


            // When there is room for twice as many labels as rows, every row is labelled. A
            // 20-minute grid always gets 3, one label per hour.
            if (skippedHours >= hourLabels * 2)
            {
                result = 1;
            }
            else if (gridHeight == 20)
            {
                result = 3;
            }
            else
            {
                // Picks the smallest i whose 1/i falls below the room ratio, then rounds it up to
                // even. For 10 lines and 48 rows the ratio is 0.208, so i = 5 is the first where
                // 0.208 > 0.2, giving 6. If no i fits, DayHours is used.
                float rate = (float)skippedHours / hourLabels;
                for (int i = 2; i <= TimeUtils.DayHours; i++)
                {
                    if (rate > ((float)1) / i)
                    {
                        result = i;
                        break;
                    }
                    else
                    {
                        result = TimeUtils.DayHours; //bigger size than needed
                    }
                }
                if (result % 2 != 0)
                {
                    result++;  //making it round number to show hour numbers in even numbering (means every marked 6,12,24,etc.)
                }
            }
            return result;
        }

        /// <summary>
        /// An equal preset changes nothing. Otherwise the old border pen is disposed before a new
        /// dashed pen is built from the preset. A null preset leaves currentColors null and creates
        /// no pen.
        /// </summary>
        private void UpdateColorSettings(ColorPreset preset)
        {
            if (currentColors != null && currentColors.Equals(preset))
            {
                return;
            }

            if (currentColors != null)
            {
                penEventInactiveBorder?.Dispose();

            }
            currentColors = preset;
            if (currentColors != null)
            {
                penEventInactiveBorder = new Pen(currentColors.NonactiveEventBorder);
                penEventInactiveBorder.DashStyle = currentColors.BorderDashStyle;
            }
        }

        private void UpdateColorSettings(MailClient.Storage.Application.IViewProvider viewProvider)
        {
            // Providers that are not a Folder get ColorPreset.Default.
            var itemFolder = viewProvider as MailClient.Storage.Application.Folder;
            
            if (itemFolder == null)
            {
                UpdateColorSettings(ColorPreset.Default);
            }
            else
            {
                var folderColor = itemFolder.GetColor();
                // A Folder preset is rebuilt only when there is none, when the folder colour
                // differs, or when the current one is an invitation preset. Its third flag is set
                // when unselected events use transparency or gradients.
                if (currentColors == null ||
                    currentColors.BaseColor != folderColor ||
                    currentColors.Invitation)
                    UpdateColorSettings(new ColorPreset(folderColor, false, ParentControl.CalendarColors.UseTransparencyForUnselectedEvents || ParentControl.CalendarColors.UseLinearGradientsForEvents));
            }

            // The text box is recoloured only while it is open for an entry whose Tag is not an
            // EventItem.
            if (TextBox.Visible && !(TextBox.Tag is EventItem))
            {
                TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;
                TextBox.BackColor = currentColors.ActiveBackgroundLeft;
            }
        }

        private void UpdateColorSettings(EventItem item)
        {
            // Picture items use the folder colour with the second preset flag set. Category
            // colours, when enabled, take the first display category, or Default if none yields a
            // preset. Everything else falls back to the folder.
            if ((item.Flags & MailClient.Storage.Schedule.ScheduleObjectFlags.Picture) != 0)
            {
                UpdateColorSettings(new ColorPreset(item.Folder.GetColor(), true, false));
            }
            else if ((ParentControl.UseCategoryColors) && (item.HasCategory))
            {
                var colors = UIUtils
                    .GetDisplayCategories(item)
                    .Select(c => new ColorPreset(c.GetDrawingColor()));

                UpdateColorSettings(colors.FirstOrDefault() ?? ColorPreset.Default);
            }
            else
            {
                UpdateColorSettings((IViewProvider)item.Folder);
            }

            // The text box is recoloured only when it is open for this same item.
            if (TextBox.Visible && item.Equals(TextBox.Tag))
            {
                TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;
                TextBox.BackColor = currentColors.ActiveBackgroundLeft;
            }
        }

        private void DrawIEventItem(Graphics ex, EventItem calendarevent)
        {
            // Nothing is drawn without visible height, and recurrence masters are skipped.
            if (WeekMainVisibleHeight <= 0)
                return;
            if (calendarevent != null && calendarevent.Type != MailClient.Schedule.Recurrence.RecurringItemType.Master)
            {
                int column = GetColumn(calendarevent.StartLocal);
                // An event crossing midnight whose start day is not shown is placed by its end day
                // instead.
                if (calendarevent.SpansLocalMidnight() && column == -1)
                {
                    column = GetColumn(calendarevent.EndLocal);
                }

                // Multiday events are not drawn here. Events crossing midnight and single-day
                // events each have their own drawing method.
                if (column != -1 && !calendarevent.IsMultiday())
                {
                    if (calendarevent.SpansLocalMidnight())
                        DrawSpanningEvent(ex, calendarevent);
                    else
                        DrawOneDayEvent(ex, calendarevent);
                }
            }
        }


        private bool GetSelectedCharByClickForOneDayEvent(int x, int y, out int newIndex)
        {
            // Moves the text box over the selected event so its geometry can turn the click into a
            // character index.
            LocateAndFillTextbox(ParentControl.SelectedEvent, false, true);
            newIndex = TextBox.GetCharIndexFromPosition(new Point(x - TextBox.Location.X, y - TextBox.Location.Y));
            Point lastCharacterPosition = TextBox.GetPositionFromCharIndex(Math.Max(0, TextBox.Text.Length - 1));

            // A click below the last text line, or on it but more than 10 px right of the last
            // character, is outside the text and returns false.
            if (y > TextBox.Location.Y + lastCharacterPosition.Y + TextBox.Font.Height ||
                (y > TextBox.Location.Y + lastCharacterPosition.Y && x > TextBox.Location.X + lastCharacterPosition.X + 10))
            {
                return false;
            }
            // A click just right of the last character puts the caret after it instead of before
            // it.
            if (x > TextBox.Location.X + lastCharacterPosition.X && newIndex == TextBox.Text.Length - 1)
            {
                newIndex = TextBox.Text.Length;
            }
            return true;

        }

        private bool GetSelectedCharByClickForSpanningEvent(int x, int y, out int newIndex)
        {
            DateTime date;
            GetDateTime(x, y, false, out date);
            // Only the part of the event on its start day holds the caption; clicks on other days
            // return false with index 0.
            if (date.Date == ParentControl.SelectedEvent.StartLocal.Date)
            {
                return GetSelectedCharByClickForOneDayEvent(x, y, out newIndex);
            }
            else
            {
                newIndex = 0;
                return false;
            }

        }

        private bool GetSelectedCharByClickForMultidayEvent(int x, int y, out int newIndex)
        {
            LocateAndFillTextbox(ParentControl.SelectedEvent, false, true);
            int calculatedX;
            int newIndexPart = 0;
            // The time prefix drawn before the caption is subtracted from x. All-day events and
            // events starting before VisiblePartStart have none. Multiday or midnight-crossing
            // events show one time, so timeWidth is used. Other events show two times, so 2 ×
            // timeWidth.
            if (ParentControl.SelectedEvent.IsAllDay())
            {
                newIndexPart = 0;
            }
            else if (ParentControl.SelectedEvent.StartLocal >= ParentControl.VisiblePartStart)
            {
                if (ParentControl.SelectedEvent.IsMultiday() || ParentControl.SelectedEvent.SpansLocalMidnight())
                {
                    newIndexPart = timeWidth;
                }
                else
                {
                    newIndexPart = timeWidth * 2;
                }
            }
            calculatedX = x - TextBox.Location.X - newIndexPart;

            // Clicks over the time prefix are clamped to the start of the text.
            if (calculatedX < 0)
            {
                calculatedX = 0;
            }
            newIndex = TextBox.GetCharIndexFromPosition(new Point(calculatedX, y - TextBox.Location.Y));
            if (newIndex == TextBox.Text.Length - 1)
            {
                Point lastCharacterPosition = TextBox.GetPositionFromCharIndex(Math.Max(0, TextBox.Text.Length - 1));
                // The 10 px slack past the last character is DPI-scaled here, unlike in the
                // single-day method.
                if (x > TextBox.Location.X + newIndexPart + lastCharacterPosition.X + ScaleUtils.Scale(ParentControl, 10))
                {
                    return false;
                }
                else if (x > TextBox.Location.X + newIndexPart + lastCharacterPosition.X)
                {
                    newIndex = TextBox.Text.Length;
                }
            }
            return true;

        }

        private bool GetSelectedCharByClick(int x, int y, out int newindex)
        {
            // Multiday is tested before midnight-crossing, so an event that is both uses the
            // multiday mapping.
            if (ParentControl.SelectedEvent.IsMultiday())
            {
                return GetSelectedCharByClickForMultidayEvent(x, y, out newindex);
            }
            else if (ParentControl.SelectedEvent.SpansLocalMidnight())
            {
                return GetSelectedCharByClickForSpanningEvent(x, y, out newindex);
            }
            else
            {
                return GetSelectedCharByClickForOneDayEvent(x, y, out newindex);
            }
        }

        protected override bool IsDateTimeInCurrentView(DateTime datetime)
        {
            // A date-time belongs to this view exactly when it maps to a day column.
            return !(GetColumn(datetime) == -1);
        }


        public DateTime GetDateTimeAt(Point point, bool includeMultiDayArea, out bool dateOnly)
        {
            // dateOnly is always false here, and a point that does not map to a date returns
            // default(DateTime).
            dateOnly = false;
            DateTime value;
            if (GetDateTime(point.X, point.Y, includeMultiDayArea, out value))
            {
                return value;
            }
            return default(DateTime);
        }

        public override DateTime GetDateTimeAt(Point point, out bool dateOnly)
        {
            dateOnly = false;
            DateTime value;
            if (GetDateTime(point.X, point.Y, false, out value))
            {
                return value;
            }
            return default(DateTime);
        }

        private void RefreshWeekMainVerticalPosition()
        {
            // Finds the top of the scrollable hour area: header, splitter and multiday band. An
            // empty band still reserves one event row plus 2 scaled px. Otherwise each overlapping
            // row takes multidayEventHeight + 1, plus 10 scaled px; for example, 3 rows of 20 give
            // 63 plus the margin.
            if (GetMaxOverlappingEventsCountForWeek() == 0)
            {
                WeekMainVerticalPosition = weekHeaderHeight /*height of week header*/
                                     + splitterBarHeight /*height of splitter panel*/
                                     + multidayEventHeight /*height of one event*/
                                     + ScaleUtils.Scale(ParentControl, 2);/*constant additional value*/
            }
            else
            {
                WeekMainVerticalPosition = weekHeaderHeight /*height of week header*/
                                     + splitterBarHeight /*height of splitter panel*/
                                     + GetMaxOverlappingEventsCountForWeek() * (multidayEventHeight + 1)/*number of events in multiday panel*/
                                     + ScaleUtils.Scale(ParentControl, 10);/*constant additional value*/
            }
            // The scrollbar is placed at the right edge and fills the height below that top, and
            // its range is then recomputed for the new visible height.
            ScrollBar.Location = new Point(ParentControl.ClientSize.Width - ScrollBar.Size.Width, WeekMainVerticalPosition);
            ScrollBar.Size = new Size(ScrollBar.Size.Width, InnerHeight - WeekMainVerticalPosition);
            RefreshScrollbarProperties();
        }

        private void RefreshScrollbarProperties()
        {
            // virtualHeight is the pixel height of a whole day. It is the larger of the visible
            // height stretched so ShownHours fill it, and two minimum heights. One minimum is
            // minEventHeight per half hour, or per hour for grids over 60 minutes. The other is
            // minEventHeight per grid row.
            int wholeDayVirtualHeightForGranularity = TimeUtils.DayMinutes / ParentControl.GridHeight;
            // For example, 600 px with ShownHours 10 gives 1440. With GridHeight 30 and
            // minEventHeight 20, both minimums are 960, so the result is 1440.
            virtualHeight = Math.Max(
                (int)((InnerHeight - WeekMainVerticalPosition) * ((float)TimeUtils.DayHours / ParentControl.ShownHours)),
                Math.Max(TimeUtils.DayHours * (ParentControl.GridHeight <= TimeUtils.HourMinutes ? 2 : 1) * minEventHeight, wholeDayVirtualHeightForGranularity * minEventHeight)
            );
            // Kept at least 1 so the scrollbar maximum and the height ratios elsewhere stay
            // positive.
            if (virtualHeight <= 0)
                virtualHeight = 1;
            ScrollBar.Maximum = virtualHeight;
            ScrollBar.LargeChange = WeekMainVisibleHeight;
            // Scroll lines below 1 are raised to 1, so a wheel notch moves at least 10 px.
            ScrollBar.SmallChange = Math.Max(1, SystemInformation.MouseWheelScrollLines) * 10;
            // The stored start hour is assigned back through WeekStartHour once the scrollbar
            // range has changed.
            WeekStartHour = weekStartHour;
        }



        #endregion


        #region Event handlers 

        public override void FolderChanged(object sender, EventArgs e)
        {
            // A folder switch drops any balloon, edit and selection, because they belong to the
            // old folder's events.
            ParentControl.BalloonManager.HideBalloon();
            Mode = UserMode.Browsing;
            TextBox.Visible = false;
            ParentControl.SelectedEvent = null;
            ParentControl.Invalidate();
        }

        public override void Resize(object sender, EventArgs e)
        {
            // The label rate depends on the visible height, so it is recomputed first.
            skippingHourLabelRate = GetSkippingHourLabelRate();
            if (IsActive)
            {
                // Only the active view updates its scrollbar, and it saves or cancels the current
                // edit, since the text box no longer matches the new layout.
                RefreshScrollbarProperties();
                SaveOrCancelCurrentEvent();
            }
            RefreshEvents();
            ParentControl.Invalidate();
        }

        public override void Paint(object sender, PaintEventArgs e)
        {
            // Screen painting is skipped while printing, because printing swaps in its own days
            // and options.
            if (IsPaintingToPrinter)
            {
                return;
            }
            Draw(e);
        }

        public override void PaintToPrinter(object sender, CalendarPrintEventArgs e)
        {
            // Printing temporarily replaces paintOptions, visibleDays and EventsToShow; all three
            // are cleared again at the end.
            paintOptions = e.Options;
            if (e.SelectedEvents != null)
            {
                ParentControl.EventsToShow = new List<MailClient.Storage.Application.Event.EventItem>(e.SelectedEvents.Cast<MailClient.Storage.Application.Event.EventItem>());
            }
            // Day view prints only the selected date. Week view reuses the on-screen days when the
            // work-day setting matches and the parent is in week view.
            if (paintOptions.IsDayView)
            {
                visibleDays = new List<DateTime>();
                visibleDays.Add(ParentControl.SelectedDate.Date);
            }
            else
            {
                if ((paintOptions.WeekOnlyWorkdays == ParentControl.ShowWorkDaysOnly) && (ParentControl.ActualViewType == controlCalendar.ViewType.Week))
                {
                    visibleDays = ParentControl.VisibleDays;
                }
                else
                {
                    // Otherwise the week is rebuilt as in UpdateWeekStartDate, keeping only work
                    // days when asked. It is then queried for these days, and the multiday rows
                    // are reordered.
                    visibleDays = new List<DateTime>();
                    int actualWeekDay = (int)ParentControl.SelectedDate.DayOfWeek;
                    TimeSpan diffTimeSpan = new TimeSpan(actualWeekDay - (int)ParentControl.WeekFirstDayOfWeek, 0, 0, 0);
                    if (diffTimeSpan < TimeSpan.Zero)
                        diffTimeSpan = new TimeSpan(7, 0, 0, 0) + diffTimeSpan;
                    DateTime startDate = (ParentControl.SelectedDate - diffTimeSpan).Date;
                    for (int i = 0; i < 7; i++)
                    {
                        if (paintOptions.WeekOnlyWorkdays)
                        {
                            int day = (i + (int)ParentControl.WeekFirstDayOfWeek) % 7;
                            if (ParentControl.WorkDays[day])
                            {
                                visibleDays.Add(startDate + new TimeSpan(i, 0, 0, 0));
                            }
                        }
                        else
                        {
                            visibleDays.Add(startDate + new TimeSpan(i, 0, 0, 0));
                        }
                    }

                    ParentControl.UpdateFolderQuery(this, true, true);

                    SetMultidayEventsOrders();
                }
            }
            // The header text covers the first to the last printed day.
            string interval = new MailClient.Utils.DateTimeRange(visibleDays[0], visibleDays[visibleDays.Count - 1]).ToString();
            string foldername = getFolderNameForPrint();

            int headerOffset = MailClient.Printing.PrintUtils.DrawHeader(e.PrintPageEventArgs, e.Page, interval, foldername, e.HeaderFont, e.Font);  // use HeaderFont

            Rectangle clipRectangle = e.Options.ClipRectangle;
            // The drawing area starts below the header, with 15 more units between them.
            clipRectangle.Y += headerOffset + 15;
            clipRectangle.Height -= headerOffset + 15;
         
            paintOptions.ClipRectangle = clipRectangle;
            RefreshEvents();
            Draw(new PaintEventArgs(e.PrintPageEventArgs.Graphics, clipRectangle));

            // The screen state is restored, then the on-screen days are queried again and the
            // multiday rows reordered, so the view matches what it showed before printing.
            paintOptions = null;
            visibleDays = null;
            ParentControl.EventsToShow = null;
            ParentControl.UpdateFolderQuery();
            SetMultidayEventsOrders();
        }

        #endregion

        #endregion
    }
}

/*
 * Handles input and geometry for the day and week calendar grid: double clicks open or create
 * events, scrolling moves the first shown hour, and activating or leaving the view sets the day or
 * week mode and finishes any inline title edit. The inline title editor is the shared TextBox,
 * which LocateAndFillTextbox places over an event. Mode records whether the editor is open for an
 * existing event (Editing) or for a new selection (InitialEditing). Scroll and ViewDeactivate
 * close it the same way: they save the text, turn the selection into a new event, or drop an
 * untouched placeholder. Times map to pixels through GetHourY for rows and through GetColumn and
 * GetColumnX for day columns over internalVisibleDays. SetEventRelativePositions and
 * SetMultidayEventsOrders use these to fill eventsSizesAndLocations and multidayEventOrders.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Storage.Application.Event;
using MailClient.Utils;
using MailClient.Resources;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Schedule;
using MailClient.UI.Forms;
using MailClient.Schedule.TimeZone;
using MailClient.Schedule.Recurrence.ByRule;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Resources;
using MailClient.UI.Schedule;
using MailClient.Common.UI;
using ColorPresetsResources = MailClient.Resources.ColorPresets;

namespace MailClient.UI.Controls.Calendar;

public partial class WeekCalendarView : CalendarView, IDisposable
{
    public enum RealMode
    {
        Day,
        Week,
    }

    public enum SnapToGridMode
    {
        Exact,
        Minute,
        Rectangle,
        Line,
    }

    public enum TouchScrollHorizontalDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// On macOS the right and bottom padding is -1; on other systems the inset is empty.
    /// </summary>
    private static readonly Padding printClipInset = (OperatingSystem.IsMacOS() ? new Padding(0, 0, -1, -1) : Padding.Empty);

    /// <summary>
    /// A read-only calendar ignores the double click entirely. With an event selected, the double
    /// click opens its editor. Otherwise a new event is started in FolderNew, and nothing happens
    /// when there is no such folder.
    /// </summary>
    public override void MouseDoubleClick(object sender, MouseEventArgs e)
    {
        bool readOnly = base.ParentControl.ReadOnly;
        bool ignoreClick = readOnly;
        if (!ignoreClick)
        {
            bool hasSelectedEvent = base.ParentControl.SelectedEvent != null;
            bool editSelected = hasSelectedEvent;
            if (editSelected)
            {
                // The pending update on the selected events is ended before the edit dialog opens.
                base.ParentControl.SelectedEventsEndUpdate();
                Program.Telemetry?.AddTimedEntry("UI.Calendar.WeekCalendarView EventEditedByDoubleclick");
                CommonOperations.ShowEditScheduleObjectDialog(base.ParentControl.SelectedEvent);
                // Marks that a double click is being handled and leaves the view in the
                // selected-existing state once the dialog returns.
                handlingDoubleClick = true;
                Mode = UserMode.SelectedExisting;
                base.ParentControl.Invalidate();
            }
            else
            {
                bool hasNewFolder = base.ParentControl.FolderNew != null;
                bool canCreate = hasNewFolder;
                if (canCreate)
                {
                    Program.Telemetry?.AddTimedEntry("UI.Calendar.WeekCalendarView EventCreatedByDoubleclick");
                    DateTime createDate;
                    // The timed grid is tried first, snapping the point to its grid cell. If the
                    // point is not in the timed grid, the call is retried with the multi-day band
                    // included, and the resulting date opens an all-day event form.
                    bool gotTimedDate = GetDateTime(e.X, e.Y, false, SnapToGridMode.Rectangle, out createDate);
                    bool createTimed = gotTimedDate;
                    if (createTimed)
                    {
                        formEvent.ShowEventForm(base.ParentControl.FolderNew, createDate, false);
                    }
                    else
                    {
                        bool gotAllDayDate = GetDateTime(e.X, e.Y, true, out createDate);
                        bool createAllDay = gotAllDayDate;
                        if (createAllDay)
                        {
                            formEvent.ShowEventForm(base.ParentControl.FolderNew, createDate, true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The balloon is hidden on every scroll event, including EndScroll, which then returns early.
    /// Only scroll events that move the position change the start hour and close an open inline
    /// edit.
    /// </summary>
    public override void Scroll(object sender, ScrollEventArgs e)
    {
        base.ParentControl.BalloonManager.HideBalloon();
        
        if (e.Type == ScrollEventType.EndScroll)
        {
            return;
        }

        weekStartHour = TransformScrollbarValueToStartHour(e.NewValue);

        if (base.ParentControl.BalloonManager.IsBalloonShown)
        {
            base.ParentControl.BalloonManager.HideBalloon();
        }

        // An open inline edit is finished before the grid moves. Text for an existing event is
        // saved; for a new selection, an event is created only when real text was typed, otherwise
        // the placeholder editor is dropped and the view returns to browsing.
        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.InitialEditing)
        {
            if (!TextBox.IsPlaceholderActive)
            {
                base.ParentControl.SelectedEvent = CreateNewFromActual();
                RefreshEvents();
                TextBox.Visible = false;
                Mode = UserMode.SelectedExisting;
            }
            else
            {
                TextBox.Visible = false;
                Mode = UserMode.Browsing;
            }
        }
        base.ParentControl.Invalidate();
    }

    /// <summary>
    /// Day view narrows VisibleDays to the selected date only when refreshvisibledays is set; week
    /// view keeps the days it has. The start hour, vertical position, scrollbar and start date are
    /// recomputed while scrollbar layout is suspended, and layout resumes after the invalidate.
    /// </summary>
    protected override void ViewActivate(bool refreshvisibledays)
    {
        ScrollBar.SuspendLayout();
        
        if (base.ParentControl.ActualViewType == controlCalendar.ViewType.Day)
        {
            actualRealMode = RealMode.Day;
            if (refreshvisibledays)
            {
                base.ParentControl.VisibleDays.Clear();
                base.ParentControl.VisibleDays.Add(base.ParentControl.SelectedDate.Date);
            }
        }
        else
        {
            actualRealMode = RealMode.Week;
        }
        
        UpdateWeekStartHour();
        RefreshWeekMainVerticalPosition();
        RefreshScrollbarProperties();
        UpdateWeekStartDate(refreshCollection: false, forceupdate: refreshvisibledays);
        base.ParentControl.UpdateFolderQuery();
        base.ParentControl.Invalidate();
        ScrollBar.ResumeLayout();

        // A selection that survives the view switch keeps the view in the selected-existing state.
        if (base.ParentControl.SelectedEvent != null)
        {
            Mode = UserMode.SelectedExisting;
        }
    }

    /// <summary>
    /// Closes the inline editor the same way Scroll does, but without refreshing the event
    /// collection.
    /// </summary>
    protected override void ViewDeactivate()
    {
        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.InitialEditing)
        {
            if (!TextBox.IsPlaceholderActive)
            {
                base.ParentControl.SelectedEvent = CreateNewFromActual();
                Mode = UserMode.SelectedExisting;
                TextBox.Visible = false;
            }
            else
            {
                TextBox.Visible = false;
                Mode = UserMode.Browsing;
            }
        }
    }

    /// <summary>
    /// Leaves editing and drag modes so no further edit targets the event being removed. Drag modes
    /// also end the pending update on the selection, which editing mode does not do here.
    /// </summary>
    public override void RemovingSelectedEvent()
    {
        bool isEditing = Mode == UserMode.Editing;
        if (isEditing)
        {
            Mode = UserMode.SelectedExisting;
            TextBox.Visible = false;
        }
        else
        {
            bool isDragging = Mode == UserMode.Moving || Mode == UserMode.ResizingBottom || Mode == UserMode.ResizingUp;
            if (isDragging)
            {
                Mode = UserMode.SelectedExisting;
                base.ParentControl.SelectedEventsEndUpdate();
            }
        }
    }

    /// <summary>
    /// Compares the event's local time of day with the visible window from weekStartHour to
    /// weekStartHour + ShownHours. If the event lies outside it, the window start moves to the
    /// event's whole hour. Example: with a start of 8:00 and 10 shown hours, an event at 19:30 is
    /// after 18:00, so the start becomes 19:00; an event at 6:45 makes it 6:00.
    /// </summary>
    public override void GoToEvent(IEvent ev)
    {
        bool startsBeforeVisibleHours = ev.StartLocal - new DateTime(ev.StartLocal.Year, ev.StartLocal.Month, ev.StartLocal.Day) < weekStartHour;
        if (startsBeforeVisibleHours)
        {
            weekStartHour = new TimeSpan(ev.StartLocal.Hour, 0, 0);
            return;
        }

        bool startsAfterVisibleHours = ev.StartLocal - new DateTime(ev.StartLocal.Year, ev.StartLocal.Month, ev.StartLocal.Day) > weekStartHour + new TimeSpan(base.ParentControl.ShownHours, 0, 0);
        if (startsAfterVisibleHours)
        {
            weekStartHour = new TimeSpan(ev.StartLocal.Hour, 0, 0);
        }
    }

    public override void GoToToday()
    {
        base.ParentControl.SelectedDate = DateTime.Now;
    }

    /// <summary>
    /// The unit scale is only flagged here and is recomputed at the next paint, while fonts and
    /// images are rebuilt at once.
    /// </summary>
    public override void Scale()
    {
        updateUnitScaleOnNextPaint = true;
        RefreshFonts(false);
        createImages();
    }

    public override void AfterCultureChanged()
    {
        updateUnitScaleOnNextPaint = true;
    }

    /// <summary>
    /// Returns the number of multi-day rows, which is the highest order plus one, so orders {0, 2,
    /// 1} give 3 and an empty table gives 0.
    /// </summary>
    private int GetMaxOverlappingEventsCountForWeek()
    {
        int maxOrder = -1;
        foreach (int value in multidayEventOrders.Values)
        {
            maxOrder = Math.Max(maxOrder, value);
        }

        return maxOrder + 1;
    }

    /// <summary>
    /// The summary is written only when the text differs, so SelectedEventChanged fires only on a
    /// real change. The editor is hidden in either case.
    /// </summary>
    private void SaveActual()
    {
        bool hasSelectedEvent = base.ParentControl.SelectedEvent != null;
        if (hasSelectedEvent)
        {
            base.ParentControl.SelectedEventsEndUpdate();
            TextBox.Visible = false;
            bool summaryChanged = base.ParentControl.SelectedEvent.Summary != TextBox.TextWithoutPlaceholder;
            if (summaryChanged)
            {
                base.ParentControl.SelectedEvent.Summary = TextBox.TextWithoutPlaceholder;
                base.ParentControl.SelectedEventChanged();
            }
        }
    }

    /// <summary>
    /// Colors come from the event's own item, from FolderNew for a composer, or from the current
    /// folder when neither set any. The event's span is then clamped to the shown week and the
    /// editor is sized to fit it.
    /// </summary>
    private void LocateAndFillTextbox(IEvent ev, bool ignorecurrenteventslocations, bool updatetext)
    {
        RectangleF eventRect = default(RectangleF);

        if (ev is EventItem eventItem)
        {
            UpdateColorSettings(eventItem);
        }
        else if (ev is EventComposer eventComposer)
        {
            UpdateColorSettings((IViewProvider)base.ParentControl.FolderNew);
        }

        if (currentColors == null)
        {
            UpdateColorSettings(base.ParentControl.Folder);
        }

        if (currentColors != null)
        {
            TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;
            TextBox.BackColor = currentColors.ActiveBackgroundLeft;
        }

        DateTime startDate = ev.StartLocal;
        if (startDate < WeekStartDate)
        {
            startDate = WeekStartDate;
        }

        DateTime endDate = ev.EndLocal;
        if (endDate > WeekEndDate)
        {
            endDate = WeekEndDate;
        }

        // Clamping can invert the range, for example an event ending before WeekStartDate gets
        // WeekStartDate as its start, so the two dates are swapped to keep the width non-negative.
        if (startDate > endDate)
        {
            DateTime value = startDate;
            startDate = endDate;
            endDate = value;
        }

        // A multi-day event is a horizontal bar in the header band. Each order row sits
        // multidayEventHeight + 1 pixels lower, and ev must have an entry in multidayEventOrders
        // unless ignorecurrenteventslocations puts it in the first row.
        if (CalendarUtils.IsMultiday(ev))
        {
            eventRect.X = GetXByDateTime(startDate);
            eventRect.Width = GetXByDateTime(endDate) - eventRect.X - (float)freeRightEventSpaceScaled;
            if (ignorecurrenteventslocations)
            {
                eventRect.Y = weekHeaderHeight + 1;
            }
            else
            {
                eventRect.Y = weekHeaderHeight + multidayEventOrders[ev] * (multidayEventHeight + 1) + 1;
            }

            eventRect.Height = multidayEventHeight;
            // The editor is one font line high and centered vertically in the bar. Example: with a
            // bar height of 20 and fontHeight 14, it starts 3 pixels down and its height is 20 - 6
            // = 14.
            TextBox.Location = new Point((int)Math.Round(eventRect.X) + eventRightLeftMargin, (int)(Math.Round(eventRect.Y) + (double)((eventRect.Height - (float)fontHeight) / 2f)));
            TextBox.Size = new Size((int)Math.Round(eventRect.Width) - 2 * eventRightLeftMargin, (int)Math.Round(eventRect.Height) - (int)(eventRect.Height - (float)fontHeight));
        }
        else
        {
            // A timed event uses the rectangle from GetEventRectangle, inset by the side margins
            // and the top and bottom margins.
            eventRect.Height = GetEventRectangle(ev, ignorecurrenteventslocations, false, out var _, out var _, out var _, out var _, out eventRect).Height;
            TextBox.Size = new Size((int)Math.Round(eventRect.Width) - 2 * eventRightLeftMargin, (int)Math.Round(eventRect.Height) - 2 * eventItemYAxisTopBottomMargin);
            TextBox.Location = new Point((int)Math.Round(eventRect.X + (float)eventRightLeftMargin), (int)Math.Round(eventRect.Y + (float)eventItemYAxisTopBottomMargin));
        }

        // With updatetext set, the caret goes to the start. An empty summary shows the "no title"
        // placeholder, a summary equal to the localized new-event text shows the "enter title"
        // placeholder, and any other summary is shown as real text.
        if (updatetext)
        {
            TextBox.SelectionStart = 0;
            TextBox.SelectionLength = 0;
            if (string.IsNullOrEmpty(ev.Summary))
            {
                TextBox.Text = MailClient.Schedule.Resources.UI_base.NoTitle;
                TextBox.IsPlaceholderActive = true;
            }
            else if (string.Equals(ev.Summary, MailClient.Resources.UI.Controls.controlCalendar_base.NewEvent))
            {
                TextBox.Text = MailClient.Resources.UI.Controls.controlCalendar_base.EnterTitle;
                TextBox.IsPlaceholderActive = true;
            }
            else
            {
                TextBox.Text = ev.Summary;
                TextBox.IsPlaceholderActive = false;
            }
        }

        // Tag keeps the event the editor belongs to.
        TextBox.Tag = ev;
    }

    /// <summary>
    /// Maps a time of day to a y pixel, with virtualHeight covering 24 hours and granularity giving
    /// the minutes per grid cell. With absolute set, no offset is applied. On screen, the offset is
    /// the scroll value minus WeekMainVerticalPosition.
    /// </summary>
    public int GetHourY(DateTime dateTime, bool absolute, SnapToGridMode mode)
    {
        int hourLinesOffset = 0;
        int granularity = ((paintOptions != null) ? paintOptions.Granularity : base.ParentControl.GridHeight);
        int gridSnapCount = 1440 / granularity;
        float minYperTimeGranularity = ((float)virtualHeight) / ((float)gridSnapCount);
        int paintableHeight = virtualHeight;
        if (!absolute)
        {
            if (paintOptions != null)
            {
                if (paintOptions.UseCalendarRange)
                {
                    // When printing in calendar range, the page height below the header is scaled
                    // to the calendar's shown range, and the offset starts at the calendar's
                    // WeekStartHour.
                    float minYPerGridItem = (float)(InnerHeight - WeekMainVerticalPosition) / (minYperTimeGranularity * 60f / (float)granularity);
                    double minYPerGridMinute = (double)(PaintRectangle.Height - WeekMainVerticalPosition) / (double)minYPerGridItem;
                    paintableHeight = (int)(24.0 * minYPerGridMinute);
                    hourLinesOffset = (int)(base.ParentControl.WeekStartHour.TotalHours * minYPerGridMinute);
                }
                else
                {
                    // Otherwise the PaintFrom to PaintTo hours fill the page. Example: 900 pixels
                    // below the header for 8:00 to 17:00 gives 100 pixels per hour, a
                    // paintableHeight of 2400 and an offset of 800.
                    TimeSpan visibleDayPeriod = paintOptions.PaintTo.TimeOfDay - paintOptions.PaintFrom.TimeOfDay;
                    double minYPerGridMinute = (double)(PaintRectangle.Height - WeekMainVerticalPosition) / visibleDayPeriod.TotalHours;
                    paintableHeight = (int)(24.0 * minYPerGridMinute);
                    hourLinesOffset = (int)(paintOptions.PaintFrom.TimeOfDay.TotalHours * minYPerGridMinute);
                }

                // Subtracting the header height puts the first printed hour just below the header.
                hourLinesOffset -= WeekMainVerticalPosition;
            }
            else
            {
                hourLinesOffset = ScrollBar.Value - WeekMainVerticalPosition;
            }
        }

        float minYPerMinute;
        // Exact keeps seconds and Minute drops them; both scale minutes by paintableHeight / 1440.
        // Example: with 2400 pixels, 10:00 gives 1000, and with the printing offset above (800
        // minus the header) that becomes 200 plus the header height. Line rounds and Rectangle
        // truncates their result.
        switch (mode)
        {
        case SnapToGridMode.Line:
            minYPerMinute = ((float)paintableHeight * (float)granularity) / 1440f;
            return (int)Math.Round(((double)(dateTime.Hour * 60 + dateTime.Minute) / minYPerMinute)) - hourLinesOffset;
        case SnapToGridMode.Rectangle:
            minYPerMinute = ((float)paintableHeight * (float)granularity) / 1440f;
            return (int)((float)(dateTime.Hour * 60 + dateTime.Minute) / minYPerMinute) - hourLinesOffset;
        case SnapToGridMode.Exact:
            minYPerMinute = (float)paintableHeight / 1440f;
            return (int)(dateTime.TimeOfDay.TotalMinutes * (double)minYPerMinute) - hourLinesOffset;
        default:
            minYPerMinute = (float)paintableHeight / 1440f;
            return (int)((float)(dateTime.Hour * 60 + dateTime.Minute) * minYPerMinute) - hourLinesOffset;
        }
    }

    /// <summary>
    /// The y value is not used. Example: with hoursPanelWidth 50 and a column width of 100, x = 275
    /// gives column 2. The method returns -1 left of the hours panel, past the last visible day, or
    /// when the column width is zero.
    /// </summary>
    private int GetColumn(int x, int y)
    {
        bool isInDayArea = x > hoursPanelWidth && WeekColumnWidth > 0f;
        if (isInDayArea)
        {
            int column = (int)((float)(x - hoursPanelWidth) / WeekColumnWidth);
            int columnIndex = column;
            if (columnIndex < VisibleDays.Count)
            {
                return columnIndex;
            }
        }

        return -1;
    }

    /// <summary>
    /// Days are half-open, from midnight up to the next midnight, so midnight belongs to the later
    /// day; -1 means the time is not on any visible day.
    /// </summary>
    private int GetColumn(DateTime dateTime)
    {
        int column = 0;
        foreach (DateTime internalVisibleDay in internalVisibleDays)
        {
            DateTime dayStart = internalVisibleDay;
            DateTime dayEnd = internalVisibleDay.AddDays(1.0);
            bool isInDay = dateTime >= dayStart && dateTime < dayEnd;
            if (isInDay)
            {
                return column;
            }

            column++;
        }

        return -1;
    }

    /// <summary>
    /// For a time in a gap between non-consecutive visible days, the following shown column is
    /// returned with exactColumn false. Example: with Friday and Monday shown, a Saturday time
    /// gives column 1. Times before the first day or after the last give -1. internalVisibleDays
    /// must not be empty, because its first entry is read.
    /// </summary>
    private int GetColumn(DateTime dateTime, out bool exactColumn)
    {
        int column = 0;
        DateTime firstDay = internalVisibleDays[0];
        foreach (DateTime internalVisibleDay in internalVisibleDays)
        {
            DateTime dayStart = internalVisibleDay;
            DateTime dayEnd = internalVisibleDay.AddDays(1.0);
            bool isInDay = dateTime >= dayStart && dateTime < dayEnd;
            if (isInDay)
            {
                exactColumn = true;
                return column;
            }

            bool isInRange = dateTime >= firstDay && dateTime < dayEnd;
            if (isInRange)
            {
                exactColumn = false;
                return column;
            }

            column++;
        }

        exactColumn = false;
        return -1;
    }

    /// <summary>
    /// The point is the column's left edge and the Minute-snapped row; when the day is not shown,
    /// the method returns false and Point.Empty.
    /// </summary>
    private bool GetLocation(DateTime dateTime, out Point ret)
    {
        int column = GetColumn(dateTime);
        bool found = column != -1;
        if (found)
        {
            ret = new Point(GetColumnX(column), GetHourY(dateTime, false, SnapToGridMode.Minute));
            return true;
        }

        ret = Point.Empty;
        return false;
    }

    /// <summary>
    /// Returns null when there is no FolderNew. Otherwise the selection is ordered so that dragging
    /// upward still gives start before end.
    /// </summary>
    private EventItem? CreateNewFromActual()
    {
        var folder = ((base.ParentControl.FolderNew == null) ? null : base.ParentControl.FolderNew);
        if (folder is null)
        {
            return null;
        }
        DateTime startDate;
        DateTime endDate;
        if (internalSelectedStartDate <= internalSelectedEndDate)
        {
            startDate = internalSelectedStartDate;
            endDate = internalSelectedEndDate;
        }
        else
        {
            startDate = internalSelectedEndDate;
            endDate = internalSelectedStartDate;
        }
        
        TimeZoneInfo timeZone;
        // A selection that starts and ends at midnight, such as Tuesday 00:00 to Wednesday 00:00,
        // gets the floating time zone; any other selection is stored in the local zone.
        if ((startDate.TimeOfDay == TimeSpan.Zero) && (endDate.TimeOfDay == TimeSpan.Zero))
        {
            timeZone = TimeZoneConvert.Floating;
        }
        else
        {
            timeZone = TimeZoneInfo.Local;
        }

        string summary;
        string description;
        ParseTextboxText(out summary, out description);
        
        // Title and description come from the editor text. The new event is confirmed, public and
        // opaque, and uses the folder's default reminder advance when the folder has one.
        EventItem result = new EventItem(new EventComposer(null, null, DateTime.UtcNow, DateTime.SpecifyKind(startDate, DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(startDate, timeZone), timeZone, DateTime.SpecifyKind(endDate, DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(endDate, timeZone), timeZone, ScheduleStatus.Confirmed, summary, string.Empty, description, null, null, null, string.Empty, null, new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque, folder?.DefaultReminderAdvance ?? new TimeSpan(-1L), default(DateTime), default(DateTime), default(DateTime), TimeZoneInfo.Local, null), temp: false);
        // The event is added and the change reported before it is returned, so callers that set it
        // as the selection see it in the collection.
        AddNewEvent(result);
        base.ParentControl.SelectedEventChanged();
        return result;
    }

    /// <summary>
    /// Example: with hoursPanelWidth 50 and a column width of 100.4, column 3 is at 50 + 301 minus
    /// the horizontal offset.
    /// </summary>
    public int GetColumnX(int column)
    {
        return hoursPanelWidth + (int)Math.Round((double)((float)column * WeekColumnWidth)) - getRealHorizontalOffset();
    }

    /// <summary>
    /// The callback gives the end time used to lay out an event's part on a given day. A day whose
    /// day-of-month differs from the start's marks a continuation part.
    /// </summary>
    private void SetEventRelativePositions()
    {
        CalendarUtils.GetEventRelativePositions(eventsSizesAndLocations, base.ParentControl.EventsToShow, internalVisibleDays, delegate(IEvent? ev, DateTime day)
        {
            DateTime segmentStart, segmentEnd;
            bool isContinuation;
            if (ev.StartLocal.Day != day.Day)
            {
                isContinuation = true;
            }
            else
            {
                isContinuation = false;
            }
            bool spansMidnight = CalendarUtils.SpansLocalMidnight(ev);
            if (spansMidnight)
            {
                // For an event crossing local midnight, the first day's part ends at 23:59:59 and
                // the continuation part runs from midnight to the real end.
                if (isContinuation)
                {
                    segmentStart = ev.EndLocal.Date;
                    segmentEnd = ev.EndLocal;
                }
                else
                {
                    segmentStart = ev.StartLocal;
                    DateTime startLocal = ev.StartLocal;
                    DateTime startDay = startLocal.Date;
                    segmentEnd = startDay.Add(new TimeSpan(23, 59, 59));
                }
            }
            else
            {
                segmentStart = ev.StartLocal;
                // An event that ends exactly at the next midnight is pulled back 1 ms, so it stays
                // in its start day.
                if (ev.StartLocal.Day != ev.EndLocal.Day && ev.EndLocal.TimeOfDay == new TimeSpan(0L))
                {
                    segmentEnd = ev.EndLocal.AddMilliseconds(-1.0);
                }
                else
                {
                    segmentEnd = ev.EndLocal;
                }
            }

            int hourY = GetHourY(ev.StartLocal, false, SnapToGridMode.Minute);
            // A first-day part shorter than minEventHeight pixels is stretched to the time found
            // minEventHeight below its start. Example: at 1 pixel per minute with minEventHeight
            // 20, a 10-minute event at 9:00 ends about 9:20. Continuation parts keep their own
            // end.
            bool keepOwnEnd = Math.Max(1, GetHourY(segmentEnd, false, SnapToGridMode.Minute) - GetHourY(segmentStart, false, SnapToGridMode.Minute)) >= minEventHeight | isContinuation;
            DateTime minimumEnd;
            if (keepOwnEnd)
            {
                return segmentEnd;
            }

            int columnX = GetColumnX(GetColumn(segmentStart)) + 1;
            bool foundMinimumEnd = GetDateTime(columnX, hourY + minEventHeight, includeMultiDayArea: true, SnapToGridMode.Minute, checkBoundaries: false, out minimumEnd);
            bool useMinimumEnd = foundMinimumEnd;
            return (!useMinimumEnd) ? segmentEnd : minimumEnd;
        });
    }

    /// <summary>
    /// Fills multidayEventOrders with the row order of the multi-day events in the shown week;
    /// LocateAndFillTextbox and GetMaxOverlappingEventsCountForWeek read these orders.
    /// </summary>
    private void SetMultidayEventsOrders()
    {
        CalendarUtils.SetMultidayEventsOrders(multidayEventOrders, base.ParentControl.EventsToShow, WeekStartDate, WeekEndDate);
    }

    /// <summary>
    /// The offset is HorizontalScrollWidth while previous-period events are previewed, plus the
    /// current touch scroll offset.
    /// </summary>
    private int getRealHorizontalOffset()
    {
        int offset = 0;
        if (base.ParentControl.PreviewEventsFromPreviousTimePeriod)
        {
            offset = HorizontalScrollWidth;
        }
        offset += this.touchScrollOffset;
        return offset;
    }

    /// <summary>
    /// A screen point of (-1, -1) is treated as having no mouse position. With no selection, the
    /// menu opens at its default place and the selected start is remembered. A selected event whose
    /// rectangle starts at positive x and y gets the menu 50 scaled pixels inside it. Otherwise the
    /// menu opens at the default place.
    /// </summary>
    public override void ContextMenu(object sender, Point p)
    {
        if (p != new Point(-1, -1))
        {
            Point point = base.ParentControl.PointToClient(p);
            base.ParentControl.ShowContextMenu(GetEventAtLocation(point), point);
        }
        else if (base.ParentControl.SelectedEvent == null)
        {
            lastSelectedDateTimeByRightClick = base.ParentControl.SelectedDateStart;
            base.ParentControl.ShowContextMenu(null);
        }
        else
        {
            RectangleF eventRectangle = GetEventRectangle(base.ParentControl.SelectedEvent, false);
            if (eventRectangle.X > 0f && eventRectangle.Y > 0f)
            {
                base.ParentControl.ShowContextMenu(base.ParentControl.SelectedEvent, new Point((int)eventRectangle.X + ScaleUtils.Scale(base.ParentControl, 50), (int)eventRectangle.Y + ScaleUtils.Scale(base.ParentControl, 50)));
                return;
            }

            lastSelectedDateTimeByRightClick = base.ParentControl.SelectedDateStart;
            base.ParentControl.ShowContextMenu(base.ParentControl.SelectedEvent);
        }
    }

    /// <summary>
    /// The rectangle starts at the column of the date's midnight and runs from the main vertical
    /// position down the visible height, using the truncated column width.
    /// </summary>
    public Rectangle GetDayRectangle(DateTime dateTime)
    {
        return new Rectangle(GetXByDateTime(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day)), WeekMainVerticalPosition, (int)WeekColumnWidth, WeekMainVisibleHeight);
    }

    /// <summary>
    /// GoToEvent only moves the start hour, so Refresh repaints at once.
    /// </summary>
    public void ScrollToEventItem(EventItem eventItem)
    {
        GoToEvent(eventItem);
        base.ParentControl.Refresh();
    }
}

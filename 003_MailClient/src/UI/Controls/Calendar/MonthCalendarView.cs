/*
 * Draws the calendar's month grid and handles input on it, for both the screen and printing. The
 * grid is a block of week rows by day columns, and each cell holds a day header, event bars, a
 * "more events" button and an optional weather icon. All layout derives from monthStartDate, the
 * visible week count and touchScrollOffset. That offset shifts rows by part of a row during
 * panning or scrolling and adds one extra week to the laid-out range. Before drawing,
 * setEventsOrders gives each event a slot per week and refreshEventsReachedMaximumForDays counts
 * events per day. Drawing then tests each slot against the cell height and tallies the events that
 * do not fit into invisibleEvents for the detail buttons. Mouse and keyboard handlers drive a Mode
 * state machine through selecting, drag-creating, in-place title editing in the shared text box,
 * resizing and moving, and PaintToPrinter swaps in paintOptions, draws, then restores the screen
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Gestures;
using MailClient.Common.UI.Themes;
using MailClient.ErrorReporter;
using MailClient.Printing;
using MailClient.Properties;
using MailClient.QuickActions;
using MailClient.Resources.UI.Controls;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Schedule.Data;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.Weather;
using MailClient.Weather.Objects;
using LocalRes = MailClient.Resources.UI.Controls_base;
using LocalRes2 = MailClient.Schedule.Resources.UI_base;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
///     Month view.
/// </summary>
/// <seealso cref="CalendarView" />
public class MonthCalendarView : CalendarView, IDisposable
{
    #region Constants

    /// <summary>
    /// On macOS the print clip grows by one pixel to the right and bottom, because the inset is
    /// negative. Elsewhere it stays unchanged. Only ClipRectangle applies this value, and only
    /// while painting to a printer.
    /// </summary>
    private static readonly Padding printClipInset = OperatingSystem.IsMacOS() ? new Padding(0, 0, -1, -1) : Padding.Empty;

    /// <summary>
    /// Scroll compares ScrollEventArgs.Type against this value to detect a report that the
    /// scrollbar hit its top or bottom end. That report shifts scrollBarStartDate so scrolling can
    /// go past the current two-year window.
    /// </summary>
    private const ScrollEventType BackstopScrollEventType = (ScrollEventType)9;

    /// <summary>
    /// Horizontal offset of the first column. Column edges, hit testing and event rectangles all
    /// add or subtract it, so changing it moves the grid, the bars and click mapping together.
    /// </summary>
    private readonly int LEFTMARGIN = 0;

    #endregion

    #region Fields

    /// <summary>
    /// Count of events overlapping each day cell, indexed row * VisibleDaysInWeek + column.
    /// refreshEventsReachedMaximumForDays fills it, and NumberOfWeeksChanged reallocates it with 7
    /// * (VisibleWeeks + 2) slots.
    /// </summary>
    private int[] numberOfEventsInDay = [ ];

    /// <summary>
    /// The layout metrics from here down are set to unscaled pixel values by updateUnitScale. For
    /// the screen they are then multiplied by the DPI factor; printer layout keeps the raw values.
    /// </summary>
    private int dayInWeekHeaderHeight;
    private int headerHeight;
    private int weekTextLeftMargin;
    private int eventHeight;

    private int ellipseAroundDayDiameter;

    private int dayInWeekRightLeftMargin;
    private int dayInWeekBetweenMargin;
    private int dayInWeekBetweenMonthAndDayNumberMargin;
    private int buttonDetailHeight;

    private int freeEventSpaceOnTheRight;
    private int eventRightLeftMargin;

    /// <summary>
    /// Maps each event to an array of slot indexes, one per laid-out week row. The slot fixes the
    /// bar's vertical position in that row: y = row top + slot * (eventHeight + 1). setEventsOrders
    /// rebuilds it.
    /// </summary>
    private readonly Dictionary<IEvent, int[]> eventOrders;

    /// <summary>
    /// The caption fonts are chosen per event in drawEvent. The italic one is for events from a
    /// different calendar, the strikethrough one for cancelled events, and the plain one for the
    /// rest.
    /// </summary>
    private Font fontCaption;
    private Font fontCaptionStrikethrough;
    private Font fontCaptionItalic;
    private Font fontDays;
    private Font fontWeekNumbers;
    private Font fontHours;
    private Font fontHeader;
    private Font controlLinkLabelFont;
    private Pen penStrongerLine;
    private Pen penHeaderBorder;
    private SolidBrush brushNormal;
    private SolidBrush brushNormal2;
    private SolidBrush brushSelected;
    private SolidBrush brushBackgroundDayEllipse;

    /// <summary>
    /// Color preset of the event being drawn or edited. updateColorSettings swaps it only when a
    /// different preset is asked for, and regenerates penEventInactiveBorder from it at the same
    /// time.
    /// </summary>
    private ColorPreset currentColors;
    private Pen penEventActiveBorder;
    private Pen penEventInactiveBorder;
    private Pen penEventIsInvitationBorder;

    /// <summary>
    /// Gradient brushes created for a rectangle at the origin. DrawBody paints each week row's
    /// header band with a clone of brushHeader translated to that row.
    /// </summary>
    private Brush brushHeader;
    private Brush brushDayInWeekHeader;

    /// <summary>
    /// Height of the letter "M" in fontCaption. It is used to centre title text inside a bar and to
    /// size the editing text box.
    /// </summary>
    private int fontHeight;

    /// <summary>
    /// Set when a mouse-down only selected an event, so the matching mouse-up does not open the
    /// in-place editor on the same click. Every mouse-up in SelectedExisting mode clears it.
    /// </summary>
    private bool selectedExistingOnlyByMouseDown;
    /// <summary>
    /// Set after a double click opens the edit dialog, so the mouse-up that follows skips in-place
    /// editing.
    /// </summary>
    private bool handlingDoubleClick;
    /// <summary>
    /// Set when a mouse-down landed on a "more events" button. While it is set, MouseMove ignores
    /// left drags, and MouseUp consumes the release and clears it.
    /// </summary>
    private bool clickingOnArrowButton;

    /// <summary>
    /// Pixel shift applied to every week row by panning or by fractional scrollbar values. Pan and
    /// Scroll normally keep it between minus one row height and zero. A non-zero value makes
    /// internalVisibleWeeks lay out one extra row, so the partly uncovered week is drawn.
    /// </summary>
    private int touchScrollOffset;
    /// <summary>
    /// Shows the text of a hovered "more events" button as a tooltip near the pointer. MouseMove
    /// and MouseLeave drive it.
    /// </summary>
    private readonly ToolTipHelper toolTipHelper;
    /// <summary>
    /// Anchor day for keyboard navigation and shift-extended selection. When it is not MinValue it
    /// takes precedence over SelectedDate when the visible range is recomputed.
    /// </summary>
    private DateTime markSelectionDate;
    /// <summary>
    /// First day, always a week start, of the two-year window the scrollbar represents. A scrollbar
    /// value n maps to scrollBarStartDate + 7n days, plus a fraction of a row.
    /// </summary>
    private DateTime scrollBarStartDate;
    /// <summary>
    /// Ensures that a missing eventOrders entry is sent to the error reporter only once per view
    /// instance, so hover and hit testing do not flood it.
    /// </summary>
    private bool notFoundErrorEcountered;

    /// <summary>
    /// Number of event bars, each eventHeight tall plus 2 scaled pixels of spacing, that fit below
    /// a day header. Example: row height 120, header 38 and bar 20 give (120 - 38 + 2) / 22 = 3.
    /// </summary>
    public int MaximumPrintableEvents => (int)(monthRowHeight - headerHeight + ScaleUtils.Scale(ParentControl, 2))
                                         / (eventHeight + ScaleUtils.Scale(ParentControl, 2));

    /// <summary>
    /// Same count after reserving room for the "more events" button at the bottom of the cell. With
    /// the numbers above and a 19 pixel button: (120 - 38 - 19 + 2) / 22 = 2.
    /// </summary>
    public int MaximumPrintableEventsWithButtonDetail => (int)(monthRowHeight - headerHeight - buttonDetailHeight +
                                                               ScaleUtils.Scale(ParentControl, 2))
        / (eventHeight + ScaleUtils.Scale(ParentControl, 2));

    /// <summary>
    /// End of the visible weeks: one millisecond before the first day after the last visible row.
    /// Example: five weeks starting on the 1st end at 23:59:59.999 on the 35th day of the grid.
    /// </summary>
    public DateTime MonthEndDate
    {
        get
        {
            try
            {
                return MonthStartDate + new TimeSpan(7 * VisibleWeeks, 0, 0, 0) - new TimeSpan(0, 0, 0, 0, 1);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Near the top of the DateTime range the addition throws, so the end is clamped to
                // MaxValue. DrawBody checks for this and clamps day offsets to match.
                return DateTime.MaxValue;
            }
        }
    }

    /// <summary>
    /// Width of one day column, kept as a float so each edge is rounded on its own. Printing
    /// divides the print rectangle's width; the screen divides the client width minus the
    /// scrollbar. Example: 707 px over 7 days gives 101 px.
    /// </summary>
    private float monthColumnWidth
    {
        get
        {
            if (paintOptions is { PaintToPrinter: true })
            {
                return (float)(PaintRectangle.Width - LEFTMARGIN) / VisibleDaysInWeek;
            }

            return (float)(InnerWidth - LEFTMARGIN) / VisibleDaysInWeek;
        }
    }

    /// <summary>
    /// Height of one week row: the paint area below the weekday header split evenly among
    /// VisibleWeeks. The extra row laid out while scrolling gets no height of its own and is simply
    /// pushed below the bottom edge.
    /// </summary>
    private float monthRowHeight => (float)(PaintRectangle.Height - dayInWeekHeaderHeight) / VisibleWeeks;
    public DateTime MonthStartDate => monthStartDate;

    /// <summary>
    /// First day of the laid-out range. With a positive touchScrollOffset the week before
    /// MonthStartDate becomes the first laid-out row, so date-to-row mapping, queries and painting
    /// all start one week earlier.
    /// </summary>
    private DateTime internalMonthStartDate
    {
        get
        {
            if (touchScrollOffset > 0)
            {
                return MonthStartDate - new TimeSpan(7, 0, 0, 0);
            }

            return MonthStartDate;
        }
    }

    /// <summary>
    /// Last moment of the laid-out range. A negative touchScrollOffset pulls up part of the week
    /// after MonthEndDate, so that week is added to queries, painting and hit tests.
    /// </summary>
    private DateTime internalMonthEndDate
    {
        get
        {
            if (touchScrollOffset < 0)
            {
                return MonthEndDate + new TimeSpan(7, 0, 0, 0);
            }

            return MonthEndDate;
        }
    }

    /// <summary>
    /// Start of the week that holds ParentControl.SelectedDate, using the control's configured
    /// first day of the week.
    /// </summary>
    private DateTime weekStartDate => getStartOfTheWeek(ParentControl.SelectedDate);

    /// <summary>
    ///     Gets actually selected column. -1 if none is selected.
    /// </summary>
    public int SelectedColumn
    {
        get
        {
            // Steps through the week's days and returns the index whose 24-hour span holds the
            // selected date. It returns -1 only when that day falls beyond VisibleDaysInWeek,
            // which can happen while printing workdays only.
            for (int i = 0; i < VisibleDaysInWeek; i++)
            {
                DateTime start = weekStartDate + new TimeSpan(i, 0, 0, 0);
                DateTime end = weekStartDate + new TimeSpan(i + 1, 0, 0, 0);

                if (ParentControl.SelectedDate >= start && ParentControl.SelectedDate < end)
                {
                    return i;
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// Width the screen columns are fitted to: the client width less the scrollbar on the right.
    /// </summary>
    public int InnerWidth => ParentControl.ClientSize.Width - ScrollBar.Width;
    public int InnerHeight => ParentControl.ClientSize.Height;

    /// <summary>
    /// Column count. When printing workdays only, it counts the days flagged in WorkDays over one
    /// week starting at WeekFirstDayOfWeek, e.g. Monday to Friday flagged gives 5. In every other
    /// case it is 7.
    /// </summary>
    private int VisibleDaysInWeek
    {
        get
        {
            if (paintOptions is { PaintToPrinter: true, MonthOnlyWorkdays: true })
            {
                int workDays = 0;

                for (int i = 0; i < 7; i++)
                {
                    int currentDay = (i + (int)ParentControl.WeekFirstDayOfWeek) % 7;

                    if (ParentControl.WorkDays[currentDay])
                    {
                        workDays++;
                    }
                }

                return workDays;
            }

            return 7;
        }
    }

    public int VisibleWeeks
    {
        get
        {
            // One-month-per-page printing sizes the grid to the month alone. When MonthStartDate
            // is the 1st this is ceil(days / 7): a 30-day month needs 5 rows.
            if (paintOptions is { PaintToPrinter: true, OneMonthPerPage: true })
            {
                DateTime start = MonthStartDate;

                if (start.Day == 1)
                {
                    return (int)Math.Ceiling(DateTime.DaysInMonth(start.Year, start.Month) / 7f);
                }

                // Otherwise MonthStartDate lies in the previous month's tail. The leading days are
                // counted and added to the next month's days. Example: start on the 28th of a
                // 31-day month gives 4 leading days; with a 30-day next month, ceil(34 / 7) = 5
                // rows.
                int blanks = DateTime.DaysInMonth(start.Year, start.Month) - start.Day + 1;
                DateTime nextMonth = start.AddDays(blanks);

                return (int)Math.Ceiling((blanks + DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month)) / 7f);
            }

            // On screen the week count is the control's MonthViewWeeks, which ZoomInternal and
            // UpdateMonthStartDateAsFullMonth change.
            return ParentControl.MonthViewWeeks;
        }
    }

    /// <summary>
    /// An extra row is laid out whenever rows are shifted, so the partly uncovered week at the top
    /// or bottom is drawn and hit-tested.
    /// </summary>
    public int internalVisibleWeeks => touchScrollOffset == 0 ? VisibleWeeks : VisibleWeeks + 1;

    /// <summary>
    /// Printing paints into the clip rectangle from paintOptions, which PaintToPrinter narrows to
    /// the area below the page header. The screen uses the whole client rectangle.
    /// </summary>
    public Rectangle PaintRectangle => paintOptions?.ClipRectangle ?? ParentControl.ClientRectangle;

    protected Rectangle ClipRectangle
    {
        get
        {
            // Only printing applies printClipInset; the screen uses the paint rectangle unchanged.
            if (!IsPaintingToPrinter)
            {
                return PaintRectangle;
            }

            return CommonUIUtils.Inset(PaintRectangle, printClipInset);
        }
    }

    /// <summary>
    /// Many layout members test paintOptions the same way, so this is true exactly while
    /// PaintToPrinter is running.
    /// </summary>
    public override bool IsPaintingToPrinter => paintOptions is { PaintToPrinter: true };

    /// <summary>
    ///     Events dictionary. On key generated unique key for event
    ///     (it's often event start) this and week number is put into
    ///     dictionary. On the result turns position of event in this
    ///     week - so basically it's order in which events are printed
    ///     in day cell on the screen.
    /// </summary>
    public Dictionary<IEvent, int[]> EventOrders
    {
        // Shared with callers outside the view, so they can read the slot that the last
        // setEventsOrders gave each event in each week.
        get { return eventOrders; }
    }

    #endregion

    /// <summary>
    /// First day of the top visible week, always at midnight. UpdateMonthStartDate,
    /// UpdateMonthStartDateAsFullMonth, Pan and Scroll move it, and PaintToPrinter restores it
    /// after printing.
    /// </summary>
    private DateTime monthStartDate;

    /// <summary>
    /// Anchor and moving end of a drag-created or keyboard-created range. Either may be the earlier
    /// one, so CreateNewFromActual, MouseUp and GetEventItemRectangle sort them before use.
    /// </summary>
    private DateTime internalSelectedStartDate;
    private DateTime internalSelectedEndDate;

    /// <summary>
    /// Position of the last left mouse-down. Only MouseDown writes it.
    /// </summary>
    private Point lastClickLocation;
    /// <summary>
    /// Date and time under the last mouse-down, found without the column bound. Resizing compares
    /// each new pointer day with it and then advances it, and moving uses it as the fixed
    /// reference.
    /// </summary>
    private DateTime lastClickDateTime;
    /// <summary>
    /// Start of the clicked event at mouse-down. It stays untouched while the event moves, so the
    /// day offset between the pointer and the event's start survives the whole drag.
    /// </summary>
    private DateTime lastClickStartLocal;
    /// <summary>
    /// Per-cell count of bars that did not fit, indexed row * VisibleDaysInWeek + column.
    /// resizeInvisibleEvents sizes it and clearInvisibleEvents zeroes it in every DrawBody before
    /// IsEventPrintable tallies into it; the detail buttons show the result.
    /// </summary>
    public int[] invisibleEvents = [ ];

    /// <summary>
    /// The first activation shows the whole month that holds the selection. Later activations
    /// scroll only as far as needed to keep the selection visible.
    /// </summary>
    private bool firstActivation = true;

    /// <summary>
    /// Edge of the selected event that a resize drag moves: Up for the start, Down for the end.
    /// Hovering near a bar's left or right end sets it, and a resize that crosses the other edge
    /// flips it.
    /// </summary>
    private ResizeDirection resizeDirection;
    /// <summary>
    /// Day under the last right click, fixed at 08:00, or SelectedDateStart when the context menu
    /// is opened from the keyboard. Callers read it through SelectedDateTimeByRightClick.
    /// </summary>
    private DateTime lastSelectedDateTimeByRightClick;
    /// <summary>
    /// One "more events" button per cell: 7 * (VisibleWeeks + 2) of them, created in
    /// NumberOfWeeksChanged. They are painted into the grid rather than hosted as child controls,
    /// so mouse input is forwarded to them by hand.
    /// </summary>
    private controlFocuslessButton[] buttonsDetail = [ ];

    /// <summary>
    /// Created on the first Ctrl+wheel and kept, so repeated wheel steps reach the same handler.
    /// </summary>
    private ZoomHandler zoomHandler;

    /// <summary>
    /// Non-null only while PaintToPrinter runs. Layout properties read it to switch to print
    /// metrics, the print clip and workday-only columns.
    /// </summary>
    private CalendarPaintOptions paintOptions;

    /// <summary>
    /// Rectangles of the weather icons drawn in the last screen paint, keyed by date. MouseMove
    /// uses them to show the forecast balloon when the pointer is over an icon.
    /// </summary>
    readonly Dictionary<DateOnly, Rectangle> weatherIconRegions = [ ];

    /// <summary>
    /// Sets up in an order that matters. Fonts are created before updateUnitScale measures
    /// fontHeight, and the metrics exist before UpdateMonthStartDate positions the grid. The theme
    /// and locale subscriptions made here are removed in Dispose.
    /// </summary>
    public MonthCalendarView(controlCalendar controlcalendar, TextBoxExCalendar textbox,
        ControlScrollBar scrollbar) : base(controlcalendar, textbox, scrollbar)
    {
        Mode = UserMode.Browsing;
        resizeDirection = ResizeDirection.Up;
        eventOrders = new Dictionary<IEvent, int[]>();

        HandledViewType = controlCalendar.ViewType.Month;
        HandledViewType2 = controlCalendar.ViewType.Month;

        if (!UIUtils.DesignMode)
        {
            ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
        }

        toolTipHelper = new ToolTipHelper(ParentControl.ToolTip, ParentControl);
        // Creating screen fonts here sets fontsCreatedForPrinter to false, so the updateUnitScale
        // call that follows does not recreate them and can measure text right away.
        RefreshFonts(false);
        // No Graphics exists yet, so null is passed and the measuring helper runs without a
        // surface.
        updateUnitScale(null, false);

        // Left arrow presses on the scrollbar are marked handled in scrollBar_KeyDown.
        ScrollBar.KeyDown += scrollBar_KeyDown;

        // Places the top row so the current selection is visible and runs the folder query for
        // that range.
        UpdateMonthStartDate(true, false);

        SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;
    }

    /// <summary>
    /// The scrollbar always spans two years from its start. This end date decides whether the
    /// selection is still inside the window, and RefreshScrollbarProperties uses it to size
    /// ScrollBar.Maximum.
    /// </summary>
    protected DateTime ScrollBarEndDate(DateTime? scrollBarStartDate = null)
    {
        return (scrollBarStartDate ?? this.scrollBarStartDate).AddYears(2);
    }

    /// <summary>
    /// Puts the week holding the 1st of the anchor's month on the top row. When updateWeekCount is
    /// set it also sets MonthViewWeeks so the month's last day lands on the last row. Example: a
    /// 31-day month starting Wednesday with Monday weeks starts the grid two days earlier; 32 days
    /// / 7 + 1 gives 5 rows.
    /// </summary>
    public void UpdateMonthStartDateAsFullMonth(bool refreshCollection, bool updateWeekCount = true)
    {
        // The keyboard anchor wins over SelectedDate, so a shift-extended selection keeps its own
        // month.
        DateTime selection = markSelectionDate != DateTime.MinValue ? markSelectionDate : ParentControl.SelectedDate;

        var firstDayOfMonth = new DateTime(selection.Year, selection.Month, 1);
        var lastDayOfMonth = new DateTime(selection.Year, selection.Month,
                                          DateTime.DaysInMonth(selection.Year, selection.Month));

        // Days back from the 1st to the configured week start. A negative difference wraps by
        // seven: a Sunday 1st with Monday weeks gives -1, and -1 + 7 = 6 days back.
        int dayOfWeek = (int)firstDayOfMonth.DayOfWeek;
        var span = new TimeSpan(dayOfWeek - (int)ParentControl.WeekFirstDayOfWeek, 0, 0, 0);
        if (span < TimeSpan.Zero)
        {
            span = new TimeSpan(7, 0, 0, 0) + span;
        }

        // firstDayOfMonth has no time part, so the start lands on midnight.
        monthStartDate = firstDayOfMonth - span;

        if (updateWeekCount)
        {
            ParentControl.MonthViewWeeks = (lastDayOfMonth - monthStartDate).Days / 7 + 1;
        }

        // A move in progress is ended before the range changes, because the moved events were
        // positioned against the old grid.
        if (Mode == UserMode.Moving)
        {
            ParentControl.SelectedEventsEndUpdate();
        }

        if (refreshCollection)
        {
            ParentControl.UpdateFolderQuery();
        }

        // Range listeners are notified on every call, even when the start did not change.
        ParentControl.VisibleRangeUpdated();
    }

    /// <summary>
    /// Scrolls by whole weeks only as far as needed to show the selection. With selectionOnFirstRow
    /// the selection's week always becomes the top row. A selection above the grid becomes the top
    /// row, and one below it becomes the bottom row. Example: with 5 weeks, a selection past
    /// MonthEndDate starts the grid 4 weeks before the selection's week.
    /// </summary>
    private void UpdateMonthStartDate(bool refreshCollection, bool selectionOnFirstRow = false)
    {
        bool rangeChanged = false;

        DateTime selection = markSelectionDate != DateTime.MinValue ? markSelectionDate : ParentControl.SelectedDate;

        // If the selection left the scrollbar window, or the window start no longer falls on the
        // same weekday as monthStartDate (the first day of the week changed), the window is
        // recentred one year before the selection and any partial scroll is dropped.
        if (selection < scrollBarStartDate || selection > ScrollBarEndDate() ||
            scrollBarStartDate.DayOfWeek != monthStartDate.DayOfWeek)
        {
            scrollBarStartDate = getStartOfTheWeek(selection.AddYears(-1));
            touchScrollOffset = 0;
            rangeChanged = true;
        }

        // Nothing moves until a selection exists, although a window reset above is still kept.
        if (ParentControl.SelectedDate != DateTime.MinValue)
        {
            DateTime date = markSelectionDate != DateTime.MinValue ? markSelectionDate : ParentControl.SelectedDate;

            int dayOfWeek = (int)date.DayOfWeek;
            var span = new TimeSpan(dayOfWeek - (int)ParentControl.WeekFirstDayOfWeek, 0, 0, 0);
            if (span < TimeSpan.Zero)
            {
                span = new TimeSpan(7, 0, 0, 0) + span;
            }

            DateTime newStart = DateTime.MinValue;

            // Each branch measures back to the week start. Only the below-the-grid case subtracts
            // a further VisibleWeeks - 1 weeks, so the selection ends up on the last row.
            if (selectionOnFirstRow)
            {
                newStart = date - span;
            }
            else if (date < MonthStartDate)
            {
                newStart = date - span;
            }
            else if (date > MonthEndDate)
            {
                newStart = date - span - new TimeSpan(7 * (VisibleWeeks - 1), 0, 0, 0);
            }

            if (newStart != DateTime.MinValue)
            {
                // The time part is dropped, so monthStartDate stays at midnight whatever time the
                // selection carries.
                newStart = new DateTime(newStart.Year, newStart.Month, newStart.Day);

                // A real change ends any move, optionally re-queries the folder, and marks the
                // range as changed. An unchanged start costs nothing unless the scrollbar window
                // was reset.
                if (MonthStartDate != newStart)
                {
                    monthStartDate = newStart;

                    if (Mode == UserMode.Moving)
                    {
                        ParentControl.SelectedEventsEndUpdate();
                    }

                    if (refreshCollection)
                    {
                        ParentControl.UpdateFolderQuery(this, true, false);
                    }

                    rangeChanged = true;
                }
            }

            // The range notification fires at most once, whether it came from the window reset,
            // the new start, or both.
            if (rangeChanged)
            {
                ParentControl.VisibleRangeUpdated();
            }
        }
    }

    /// <summary>
    /// A locale change can alter week starts and text sizes, so metrics are only flagged for
    /// recomputation at the next paint. The repaint is posted through Marshalling.SafeBeginInvoke,
    /// and only once the control has a handle.
    /// </summary>
    private void SystemEvents_LocaleChanged(object sender, EventArgs e)
    {
        updateUnitScaleOnNextPaint = true;

        if (ParentControl.IsHandleCreated)
        {
            Marshalling.SafeBeginInvoke(ParentControl, () => ParentControl.Invalidate());
        }
    }

    /// <summary>
    /// Unsubscribes from the theme and locale sources and then disposes every pen and brush that
    /// initGraphicObjects and updateColorSettings create. Fonts come from FontCache and are not
    /// disposed here.
    /// </summary>
    public void Dispose()
    {
        SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;
        ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;

        brushSelected?.Dispose();
        brushNormal?.Dispose();
        brushNormal2?.Dispose();
        brushHeader?.Dispose();
        brushDayInWeekHeader?.Dispose();
        brushBackgroundDayEllipse?.Dispose();
        penHeaderBorder?.Dispose();
        penStrongerLine?.Dispose();
        penEventActiveBorder?.Dispose();
        penEventInactiveBorder?.Dispose();
        penEventIsInvitationBorder?.Dispose();
    }

    /// <summary>
    /// Gives invisibleEvents room for (VisibleWeeks + 2) * VisibleDaysInWeek cells, covering the
    /// extra scroll row and one spare row. Array.Resize keeps old counts, so clearInvisibleEvents
    /// must run after it.
    /// </summary>
    private void resizeInvisibleEvents()
    {
        int newWidth = (VisibleWeeks + 2) * VisibleDaysInWeek;
        if (invisibleEvents.Length != newWidth)
        {
            Array.Resize(ref invisibleEvents, newWidth);
        }
    }

    /// <summary>
    /// Zeroes every cell count, so each paint tallies hidden events from scratch.
    /// </summary>
    private void clearInvisibleEvents()
    {
        Array.Clear(invisibleEvents, 0, invisibleEvents.Length);
    }

    /// <summary>
    /// Set by locale, culture, scaling and printing. The next screen DrawHeader then recomputes
    /// metrics, fonts and graphic objects.
    /// </summary>
    private bool updateUnitScaleOnNextPaint;
    /// <summary>
    /// Set by a theme change. The next screen Paint then rebuilds pens and brushes from the new
    /// colors.
    /// </summary>
    private bool updateGraphicObjectsOnNextPaint;
    /// <summary>
    /// Null until fonts are first created. Afterwards it records whether the current fonts are the
    /// printer set or the screen set, so updateUnitScale recreates them only when the target
    /// changes.
    /// </summary>
    private bool? fontsCreatedForPrinter;

    /// <summary>
    /// Theme colors are read lazily, so the handler only raises a flag for the next paint.
    /// </summary>
    private void ThemeManager_ThemeChanged(object sender, EventArgs e)
    {
        updateGraphicObjectsOnNextPaint = true;
    }

    /// <summary>
    /// Rebuilds every theme-dependent pen and brush, disposing the previous instance first. The
    /// header gradients are built for a 10 pixel wide rectangle using headerHeight and
    /// dayInWeekHeaderHeight, so this must run after those metrics are set. penEventInactiveBorder
    /// is managed by updateColorSettings instead.
    /// </summary>
    private void initGraphicObjects()
    {
        brushSelected?.Dispose();
        brushSelected = new SolidBrush(ParentControl.CalendarColors.SelectedDayBackground);

        brushNormal?.Dispose();
        brushNormal = new SolidBrush(ParentControl.CalendarColors.Background);

        brushNormal2?.Dispose();
        brushNormal2 = new SolidBrush(ParentControl.CalendarColors.EvenMonthBackground);

        brushHeader?.Dispose();
        // A vertical gradient the height of one week-row header band. DrawBody translates a clone
        // of it down to each row's top.
        brushHeader = CommonPaintUtils.CreateLinearGradientBrush(
                                                                 new Rectangle(0, 0, 10, headerHeight),
                                                                 ParentControl.CalendarColors.MonthViewDayHeaderStart,
                                                                 ParentControl.CalendarColors.MonthViewDayHeaderEnd,
                                                                 LinearGradientMode.Vertical);

        brushDayInWeekHeader?.Dispose();
        // A vertical gradient for the weekday-name strip above the grid.
        brushDayInWeekHeader = CommonPaintUtils.CreateLinearGradientBrush(
                                                                          new Rectangle(0, 0, 10, dayInWeekHeaderHeight),
                                                                          ParentControl.CalendarColors
                                                                              .HeaderBackgroundStart,
                                                                          ParentControl.CalendarColors.HeaderBackgroundEnd,
                                                                          LinearGradientMode.Vertical);

        brushBackgroundDayEllipse?.Dispose();
        brushBackgroundDayEllipse = new SolidBrush(ParentControl.CalendarColors.HeaderTodayCircleColor);

        penHeaderBorder?.Dispose();
        penHeaderBorder = new Pen(ParentControl.CalendarColors.HeaderBorder);

        penStrongerLine?.Dispose();
        penStrongerLine = new Pen(ParentControl.CalendarColors.GridStrongLine);

        penEventActiveBorder?.Dispose();
        penEventActiveBorder = new Pen(ParentControl.CalendarColors.SelectedEventBorder, 2.0f);

        penEventIsInvitationBorder?.Dispose();
        penEventIsInvitationBorder = new Pen(ParentControl.CalendarColors.InvitationBorder, 1.0f);

        // Invitation borders are dashed: 10 on, 2 off, 1 on, 2 off, in units of the pen width.
        float[] dashValues = [ 10f, 2f, 1f, 2f ];
        penEventIsInvitationBorder.DashPattern = dashValues;
    }

    /// <summary>
    /// Recomputes all layout metrics. They are reset to their base values on every call, so scaling
    /// never compounds. Fonts are recreated if the target switched, fontHeight is measured, the
    /// metrics are DPI-scaled for the screen only, and graphic objects are rebuilt so the gradients
    /// match the new heights.
    /// </summary>
    private void updateUnitScale(Graphics gr, bool paintToPrinter)
    {
        // Base values in unscaled pixels. Printing uses them as they are.
        dayInWeekHeaderHeight = 40;
        headerHeight = 38;
        weekTextLeftMargin = 4;
        eventHeight = 20;

        ellipseAroundDayDiameter = 26;

        dayInWeekRightLeftMargin = 6;
        dayInWeekBetweenMargin = 5;
        dayInWeekBetweenMonthAndDayNumberMargin = 18;
        buttonDetailHeight = 19;

        freeEventSpaceOnTheRight = 6;
        eventRightLeftMargin = 6;

        // Fonts are recreated only when switching between the printer and screen sets, or the
        // first time.
        if (!fontsCreatedForPrinter.HasValue || fontsCreatedForPrinter.Value != paintToPrinter)
        {
            RefreshFonts(paintToPrinter);
        }

        // fontHeight comes from the caption font that was just chosen, so it always matches the
        // target being painted.
        fontHeight = MeasureText(gr, "M", fontCaption, new Size(int.MaxValue, int.MaxValue), 0, paintToPrinter).Height;

        // On the screen every metric is multiplied by the control's DPI factor, e.g. a 20 px bar
        // becomes 30 px at 150 percent.
        if (!paintToPrinter)
        {
            SizeF factor = ScaleUtils.GetScaleFactor(ParentControl);

            dayInWeekHeaderHeight = ScaleUtils.Scale(factor, dayInWeekHeaderHeight);
            headerHeight = ScaleUtils.Scale(factor, headerHeight);
            weekTextLeftMargin = ScaleUtils.Scale(factor, weekTextLeftMargin);
            eventHeight = ScaleUtils.Scale(factor, eventHeight);

            ellipseAroundDayDiameter = ScaleUtils.Scale(factor, ellipseAroundDayDiameter);

            dayInWeekRightLeftMargin = ScaleUtils.Scale(factor, dayInWeekRightLeftMargin);
            dayInWeekBetweenMargin = ScaleUtils.Scale(factor, dayInWeekBetweenMargin);
            dayInWeekBetweenMonthAndDayNumberMargin = ScaleUtils.Scale(factor, dayInWeekBetweenMonthAndDayNumberMargin);
            buttonDetailHeight = ScaleUtils.Scale(factor, buttonDetailHeight);

            freeEventSpaceOnTheRight = ScaleUtils.Scale(factor, freeEventSpaceOnTheRight);
            eventRightLeftMargin = ScaleUtils.Scale(factor, eventRightLeftMargin);
        }

        // Called last, so the gradient brushes are sized from the scaled heights.
        initGraphicObjects();
    }

    /// <summary>
    /// Builds all view fonts from one base size: 9 pt for the printer, or the control's font size
    /// on screen. Before FontCache.RoundSize, a 10 pt base gives 9 pt captions, a 12 pt weekday
    /// header and 11 pt day numbers. fontsCreatedForPrinter records which set now exists.
    /// </summary>
    [MemberNotNull(nameof(fontCaptionItalic))]
    [MemberNotNull(nameof(fontCaption))]
    [MemberNotNull(nameof(fontCaptionStrikethrough))]
    [MemberNotNull(nameof(fontHeader))]
    [MemberNotNull(nameof(fontDays))]
    [MemberNotNull(nameof(fontWeekNumbers))]
    [MemberNotNull(nameof(fontHours))]
    [MemberNotNull(nameof(controlLinkLabelFont))]
    public override void RefreshFonts(bool paintToPrinter)
    {
        var baseSize = paintToPrinter ? 9.0f : ParentControl.Font.SizeInPoints;
        var surroundingsSize = FontCache.RoundSize(baseSize * 0.9f);

        // The italic caption uses the semibold face when one exists, otherwise the control's
        // regular family.
        if (FontCache.SemiboldFontExists(ParentControl.Font.Name, out var semiboldFontName))
        {
            fontCaptionItalic = FontCache.CreateFont(semiboldFontName, surroundingsSize, FontStyle.Italic);
        }
        else
        {
            fontCaptionItalic = FontCache.CreateFont(ParentControl.Font.FontFamily, surroundingsSize, FontStyle.Italic);
        }

        fontCaption = FontCache.TryCreateSemiboldFont(ParentControl.Font.Name, surroundingsSize);
        // The strikethrough caption copies the caption's face, size and style and adds Strikeout.
        fontCaptionStrikethrough = FontCache.CreateFont(fontCaption.Name, fontCaption.Size,
                                                        fontCaption.Style | FontStyle.Strikeout);

        fontHeader = FontCache.TryCreateSemiboldFont(ParentControl.Font.Name, FontCache.RoundSize(baseSize * 1.2f));

        fontDays = FontCache.TryCreateSemiboldFont(ParentControl.Font.Name, FontCache.RoundSize(baseSize * 1.1f));

        fontWeekNumbers = FontCache.TryCreateSemiboldFont(ParentControl.Font.Name, baseSize);

        // The hours font is a fixed 8 pt scaled for DPI, independent of the base size.
        fontHours = ScaleUtils.ScaleFont(ParentControl,
                                         FontCache.CreateFont(ParentControl.Font.FontFamily, 8, FontStyle.Regular));

        controlLinkLabelFont = FontCache.TryCreateSemiboldFont(ParentControl.Font.Name, baseSize);

        // Only screen fonts are pushed to the live editing text box; printing must not change it.
        if (!paintToPrinter)
        {
            SetTextBoxFont();
        }

        fontsCreatedForPrinter = paintToPrinter;
    }

    /// <summary>
    /// Re-applies the caption font to the text box each time the view is activated.
    /// </summary>
    public override void Activated()
    {
        SetTextBoxFont();
    }

    /// <summary>
    /// A detail button asked to be redrawn. Because buttons are painted into the grid, the whole
    /// control is invalidated.
    /// </summary>
    private void ButtonDetail_NeedRefresh(object sender, EventArgs e)
    {
        ParentControl.Invalidate();
    }

    /// <summary>
    /// A detail button's Tag is its cell index, which is added as a number of days to
    /// VisiblePartStart. With seven columns, Tag 9 means row 1, column 2, which is 9 days after the
    /// start. The calendar then switches to Day view, and Day view is saved as the default.
    /// </summary>
    private void ButtonDetail_Click(object sender, EventArgs e)
    {
        ParentControl.SelectedDate = ParentControl.VisiblePartStart +
                                     new TimeSpan((int)((controlFocuslessButton)sender).Tag, 0, 0, 0);

        ParentControl.ActualViewType = controlCalendar.ViewType.Day;
        Program.Settings.CalendarDefaultView = "Day View";
    }

    /// <summary>
    /// Left arrow presses reaching the scrollbar are marked handled.
    /// </summary>
    private void scrollBar_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Left)
        {
            e.Handled = true;
        }
    }

    /// <summary>
    ///     Datetime of mouse position where user right clicked.
    /// </summary>
    public override DateTime SelectedDateTimeByRightClick
    {
        // Set in MouseDown and ContextMenu.
        get { return lastSelectedDateTimeByRightClick; }
    }

    /// <summary>
    /// Runs only while month view is active. It normalises the selection to whole days, so a single
    /// day becomes [day, next day). It then commits or drops in-place editing, resets the keyboard
    /// anchor and scrolls when the selection is outside the grid.
    /// </summary>
    public override void SelectedDateChanged(DateTime newSelectedDateStart, DateTime newSelectedDateEnd)
    {
        if (HandledViewType == ParentControl.ActualViewType)
        {
            // A start and end on the same date are widened to one full day. Otherwise the dates
            // are used without their time parts.
            if (newSelectedDateStart.Date == newSelectedDateEnd.Date)
            {
                ParentControl.SetSelectedDateInternal(newSelectedDateStart.Date, newSelectedDateStart.Date.AddDays(1));
            }
            else
            {
                ParentControl.SetSelectedDateInternal(newSelectedDateStart.Date, newSelectedDateEnd.Date);
            }

            // A title edit in progress is saved, while a new event that is still being typed is
            // dropped by hiding the text box.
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

            // Direct selection changes restart keyboard navigation from the new selected day.
            markSelectionDate = ParentControl.SelectedDate.Date;

            try
            {
                // If the selection lies in the top row while rows are shifted, the shift is
                // removed so that row shows in full.
                if (ParentControl.SelectedDate < MonthStartDate + new TimeSpan(7, 0, 0, 0) && touchScrollOffset != 0)
                {
                    touchScrollOffset = 0;
                }

                // A selection outside the whole visible weeks scrolls the grid and repaints. Near
                // the DateTime limits the date additions throw, and the catch leaves the range as
                // it is.
                if (ParentControl.SelectedDate < MonthStartDate ||
                    ParentControl.SelectedDate >= MonthStartDate + new TimeSpan(7 * VisibleWeeks, 0, 0, 0))
                {
                    UpdateMonthStartDate(true, false);
                    touchScrollOffset = 0;
                    ParentControl.Invalidate();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            // The scrollbar is synced afterwards, whether or not the grid moved.
            refreshScrollbarPosition();
        }
    }

    /// <summary>
    /// Recomputes the range around the current selection and re-queries the folder.
    /// </summary>
    public override void ForceVisiblePortionUpdate()
    {
        UpdateMonthStartDate(true, false);
    }

    /// <summary>
    /// A single interval covering the laid-out range, including the extra scroll row, marked as
    /// local time for the folder query.
    /// </summary>
    public override TimeInterval[] GenerateVisibleIntervals()
    {
        return [ new TimeInterval(DateTime.SpecifyKind(internalMonthStartDate, DateTimeKind.Local),
                                  DateTime.SpecifyKind(internalMonthEndDate, DateTimeKind.Local)) ];
    }

    /// <summary>
    /// Slots must be computed before the per-day counts, and both before the repaint that reads
    /// them. Without a folder nothing is recomputed.
    /// </summary>
    public override void RefreshEvents()
    {
        if (ParentControl.Folder is not null)
        {
            setEventsOrders();
            refreshEventsReachedMaximumForDays();
            ParentControl.Refresh();
        }
    }

    /// <summary>
    /// Inclusive at both ends of the laid-out range, so internalMonthEndDate itself counts as
    /// visible.
    /// </summary>
    protected override bool IsDateTimeInCurrentView(DateTime datetime)
    {
        if (datetime >= internalMonthStartDate && datetime <= internalMonthEndDate)
        {
            return true;
        }

        return false;
    }

    public override DateTime GetDateTimeAt(Point point, out bool dateOnly)
    {
        // Month cells have no time axis, so dateOnly is always reported true. A point outside the
        // grid yields MinValue.
        dateOnly = true;
        return GetDateTimeByClick(point.X, point.Y, out DateTime ret) ? ret : DateTime.MinValue;
    }

    /// <summary>
    /// Switching folders hides the balloon, drops any editing or selection and repaints.
    /// </summary>
    public override void FolderChanged(object sender, EventArgs e)
    {
        ParentControl.BalloonManager.HideBalloon();
        Mode = UserMode.Browsing;
        TextBox.Visible = false;
        ParentControl.SelectedEvent = null;
        ParentControl.Invalidate();
    }

    /// <summary>
    /// Only the active view reacts. The scrollbar is re-laid out while keeping its range, editing
    /// is committed, and slots and counts are recomputed for the new cell sizes before the repaint.
    /// </summary>
    public override void Resize(object sender, EventArgs e)
    {
        int mainControlWidth = ParentControl.ClientSize.Width;

        if (IsActive)
        {
            RefreshScrollbarProperties(true);

            // Editing is committed before recomputing, because the text box was placed for the old
            // layout.
            SaveOrCancelCurrentEvent();
            RefreshEvents();
            ParentControl.Invalidate();
        }
    }

    /// <summary>
    /// True when the event lies inside the day, runs across its start, or runs across its end.
    /// Example: 22:00 to 02:00 counts for both days. An event ending exactly at the day's midnight
    /// start is not counted for that day.
    /// </summary>
    private bool isInDay(EventItem ev, DateTime daystart)
    {
        DateTime daystartDate = new DateTime(daystart.Year, daystart.Month, daystart.Day);
        DateTime dayend = daystartDate + new TimeSpan(1, 0, 0, 0);

        if ((ev.StartLocal >= daystartDate && ev.EndLocal <= dayend) ||
            (ev.StartLocal < daystartDate && ev.EndLocal > daystartDate) ||
            (ev.StartLocal < dayend && ev.EndLocal > dayend))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Screen painting only. Printing goes through PaintToPrinter, and a screen paint arriving
    /// meanwhile is skipped. Theme brushes are rebuilt here, lazily, when flagged.
    /// </summary>
    public override void Paint(object sender, PaintEventArgs e)
    {
        if (IsPaintingToPrinter)
        {
            return;
        }

        if (updateGraphicObjectsOnNextPaint)
        {
            updateGraphicObjectsOnNextPaint = false;
            initGraphicObjects();
        }

        Draw(e);
    }

    /// <summary>
    /// Prints the month view onto one page. The current start and week count are saved,
    /// paintOptions is switched on, the range may be rebuilt for the print, and a header is drawn
    /// with the grid below it. Screen state is then restored.
    /// </summary>
    public override void PaintToPrinter(object sender, CalendarPrintEventArgs e)
    {
        DateTime origMonthStartDate = MonthStartDate;
        int origVisibleWeeks = VisibleWeeks;

        // Printing a selection replaces EventsToShow with just those events. It is set back to
        // null after drawing.
        if (e.SelectedEvents != null)
        {
            ParentControl.EventsToShow = e.SelectedEvents.Cast<EventItem>().ToList();
        }

        paintOptions = e.Options;

        bool doRestore = false;

        // Coming from another view, the selected date becomes the anchor, so the month printed is
        // the selected one.
        if (ParentControl.ActualViewType != HandledViewType)
        {
            markSelectionDate = ParentControl.SelectedDate;
        }

        // For a print from another view, or one month per page, the range becomes the anchor's
        // whole month. The per-cell arrays are reallocated, the folder is re-queried and slots are
        // recomputed. doRestore marks that the screen state must be rebuilt afterwards.
        if (ParentControl.ActualViewType != HandledViewType || e.Options.OneMonthPerPage)
        {
            // A view that was never positioned has no start yet, so the selection is used as the
            // anchor.
            if (monthStartDate == DateTime.MinValue)
            {
                markSelectionDate = ParentControl.SelectedDate;
            }

            UpdateMonthStartDateAsFullMonth(false, true);
            NumberOfWeeksChanged();
            doRestore = true;
            ParentControl.UpdateFolderQuery(this, true, true);
            setEventsOrders();
        }
        else if (e.Options.MonthOnlyWorkdays)
        {
            // Workdays-only printing keeps the range but reallocates the per-cell arrays and
            // recomputes slots for the changed column count.
            NumberOfWeeksChanged();
            doRestore = true;
            setEventsOrders();
        }

        string printedPeriod;

        // A one-month page is titled with the first day of its month, skipping any leading days
        // from the previous month. Example: a start on the 28th of a 30-day month gives blanks 3,
        // so the title names the next month.
        if (e.Options.OneMonthPerPage)
        {
            var start = MonthStartDate;
            var blanks = start.Day == 1 ? 0 : DateTime.DaysInMonth(start.Year, start.Month) - start.Day + 1;
            var mid = start.AddDays(blanks);

            printedPeriod = string.Format("{0:MMMM} {1:yyyy}", mid, mid).FirstLetterUpper();
        }
        else
        {
            // Otherwise the title is the whole printed range from the first to the last visible
            // day.
            printedPeriod = new DateTimeRange(MonthStartDate, MonthEndDate).ToString();
        }

        string folderName = getFolderNameForPrint();

        // DrawHeader returns the height used by the page header, and the grid is placed below it.
        var y = PrintUtils.DrawHeader(e.PrintPageEventArgs, e.Page, printedPeriod, folderName, e.HeaderFont,
                                      e.Font);

        var r = e.Options.ClipRectangle;

        // The grid starts 15 units below the page header, and its height shrinks by the same
        // amount. PaintRectangle reads this clip while painting to the printer.
        r.Y += y + 15;
        r.Height -= y + 15;

        paintOptions.ClipRectangle = r;

        Draw(new PaintEventArgs(e.PrintPageEventArgs.Graphics, e.Options.ClipRectangle));

        // Back in screen mode, the print-only event list is dropped and the control repaints with
        // the screen layout.
        paintOptions = null;
        ParentControl.EventsToShow = null;
        ParentControl.Invalidate();

        // Restores the week count and start, then reruns the folder query, the slots and the
        // per-cell arrays for the screen. NumberOfWeeksChanged also calls RefreshEvents.
        if (doRestore)
        {
            ParentControl.MonthViewWeeks = origVisibleWeeks;

            monthStartDate = origMonthStartDate;
            ParentControl.UpdateFolderQuery();

            setEventsOrders();
            NumberOfWeeksChanged();
        }
    }

    #region Drawing

    /// <summary>
    /// Paint type: External for the screen, Grayscale or Color for the printer. The header is drawn
    /// without a clip. The body is clipped below the weekday strip, so shifted rows cannot paint
    /// over the weekday names.
    /// </summary>
    private void Draw(PaintEventArgs e)
    {
        // Only printing distinguishes grayscale from color; the screen always uses External.
        var type = paintOptions != null
                       ? paintOptions.PrintInGrayscale ? CalendarPaintType.Grayscale : CalendarPaintType.Color
                       : CalendarPaintType.External;

        e.Graphics.ResetClip();

        DrawHeader(e, type);

        {
            // The clip starts at the bottom of the weekday strip and runs to the bottom of the
            // paint area.
            using (var clip = new Region(new Rectangle(0, dayInWeekHeaderHeight, ClipRectangle.Width,
                                                       ClipRectangle.Height - dayInWeekHeaderHeight)))
            {
                e.Graphics.Clip = clip;
            }
        }

        // DrawBody resets the transform that DrawHeader applies for printing.
        DrawBody(e, type);
    }

    /// <summary>
    /// Draws the weekday-name strip. For printing, metrics are recomputed with unscaled values
    /// every time and the screen is flagged to recompute at its next paint. On the screen, metrics
    /// are recomputed only when flagged.
    /// </summary>
    private void DrawHeader(PaintEventArgs e, CalendarPaintType paintType)
    {
        bool paintToPrinter = paintType != CalendarPaintType.External;

        // Printer metrics are unscaled, so after a print the screen must scale again. That is why
        // the flag is left set.
        if (paintToPrinter)
        {
            updateUnitScale(e.Graphics, paintToPrinter);
            updateUnitScaleOnNextPaint = true;
        }
        else if (updateUnitScaleOnNextPaint)
        {
            updateUnitScale(e.Graphics, false);
            updateUnitScaleOnNextPaint = false;
        }

        // One pixel is added so neighbouring label rectangles overlap slightly instead of leaving
        // rounding gaps.
        float columnWidth = monthColumnWidth + 1;

        e.Graphics.ResetClip();

        // Printing moves the origin to the print rectangle. The translation stays in effect
        // through DrawBody until its final ResetTransform.
        if (paintToPrinter)
        {
            e.Graphics.TranslateTransform(PaintRectangle.Left, PaintRectangle.Top);
        }

        // On the screen the strip gets a gradient background with border lines at its top and
        // bottom. Printing draws its own frame at the end of DrawBody.
        if (!paintToPrinter)
        {
            // Draw background of header day names

            e.Graphics.FillRectangle(brushDayInWeekHeader, 0, 0, PaintRectangle.Width, dayInWeekHeaderHeight);
            e.Graphics.DrawLine(penHeaderBorder, 0, 0, PaintRectangle.Width, 0);
            e.Graphics.DrawLine(penHeaderBorder, 0, dayInWeekHeaderHeight, PaintRectangle.Width,
                                dayInWeekHeaderHeight);
        }

        int xPosition;
        DateTime startOfMonth = internalMonthStartDate;

        // Names are taken from the dates in the top row, so they follow WeekFirstDayOfWeek and the
        // current culture.
        for (int columnNr = 0; columnNr < VisibleDaysInWeek; columnNr++)
        {
            xPosition = columnNr < VisibleDaysInWeek | paintToPrinter
                            ? (int)Math.Round(monthColumnWidth * columnNr) + LEFTMARGIN
                            : InnerWidth - 1;

            // In workdays-only printing, the column index is mapped to that workday's offset
            // within the week.
            int weekday = paintOptions is { MonthOnlyWorkdays: true }
                              ? getDayFromWorkDayIndex(columnNr)
                              : columnNr;

            string day = startOfMonth.AddDays(weekday).GetWeekDaySymbolShort();

            DrawText(e.Graphics, day, fontHeader, new Rectangle(xPosition, 0, (int)columnWidth, dayInWeekHeaderHeight),
                     paintToPrinter ? Color.Black : ParentControl.CalendarColors.HeaderFontColor,
                     TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix |
                     TextFormatFlags.EndEllipsis, paintToPrinter);
        }
    }

    /// <summary>
    /// Draws the grid in stages. It sizes and clears the hidden counts, tallies events that do not
    /// fit, paints row header bands, then each cell's background, labels, detail button and weather
    /// icon. Vertical and horizontal grid lines, the print frame and the event bars follow. Hidden
    /// counts come first because the detail buttons display them.
    /// </summary>
    private void DrawBody(PaintEventArgs e, CalendarPaintType paintType)
    {
        bool paintToPrinter = paintType != CalendarPaintType.External;

        // The DPI factor is needed only to size weather icons.
        SizeF factor = ScaleUtils.GetScaleFactor(ParentControl);

        // Grid line used when printing
        Pen penTransparent = paintToPrinter ? new Pen(Color.FromArgb(194, 194, 194)) : null;

        DateTime end = internalMonthEndDate;

        bool showWeekNumbers = Program.Settings.ShowWeekNumbers;

        float monthRowHeight = this.monthRowHeight;
        int xPosition;
        int yPosition;

        Graphics ex = e.Graphics;

        // The count array is resized and then cleared on every paint, so counts reflect only the
        // current layout.
        resizeInvisibleEvents();
        clearInvisibleEvents();

        DateTime startOfMonth = internalMonthStartDate;

        var weekDates = new List<DateTime>();

        // Collects the start of each laid-out week and stops when the next week would pass the end
        // of the DateTime range.
        for (int week = 0; week < internalVisibleWeeks; week++)
        {
            try
            {
                DateTime dateTime = startOfMonth + new TimeSpan(7 * week, 0, 0, 0);
                weekDates.Add(dateTime);
            }
            catch (ArgumentOutOfRangeException)
            {
                break;
            }
        }

        // Counting pass only: IsEventPrintable with update set adds to invisibleEvents for each
        // cell where an event's slot does not fit. Nothing is drawn yet. An event spanning several
        // weeks is tallied separately in each of them.
        if (ParentControl.EventsToShow != null)
        {
            foreach (EventItem ev in ParentControl.EventsToShow)
            {
                foreach (DateTime dateTime in weekDates)
                {
                    if (ev.IsInWeek(dateTime))
                    {
                        IsEventPrintable(ev, dateTime, true);
                    }
                }
            }
        }

        // When the header brush is a fully transparent solid, cell backgrounds extend up under the
        // day header. Otherwise they start below it.
        bool isHeaderTransparent = brushHeader is SolidBrush brush && brush.Color.IsTransparent();

        // Background for each week
        if (!paintToPrinter)
        {
            // Icon regions are rebuilt during each screen paint, so stale hover areas disappear.
            weatherIconRegions.Clear();
            for (int week = 0; week < internalVisibleWeeks; week++)
            {
                // Each header band is one headerHeight tall at the top of its row, shifted by the
                // scroll offset.
                yPosition = (int)Math.Round(monthRowHeight * week) + dayInWeekHeaderHeight + touchScrollOffset;

                // A clone of the gradient brush is translated to the row's top, so each band shows
                // the full gradient.
                if (brushHeader is LinearGradientBrush)
                {
                    using (var tmp = brushHeader.Clone() as LinearGradientBrush)
                    {
                        tmp.TranslateTransform(40f, yPosition, MatrixOrder.Append);

                        ex.FillRectangle(
                                         tmp, LEFTMARGIN, yPosition, PaintRectangle.Width, headerHeight);
                    }
                }
                else
                {
                    ex.FillRectangle(brushHeader, LEFTMARGIN, yPosition, PaintRectangle.Width, headerHeight);
                }
            }
        }

        // The extra pixel matches DrawHeader's column overlap.
        float columnWidth = monthColumnWidth + 1;

        // prev holds the previous cell's date, so a month change between neighbouring cells can be
        // detected.
        DateTime prev = startOfMonth;

        for (int week = 0; week < internalVisibleWeeks; week++)
        {
            // Both row edges are rounded from the float row height separately, so errors do not
            // add up down the grid. Each row's bottom is the next row's top.
            yPosition = (int)Math.Round(monthRowHeight * week) + dayInWeekHeaderHeight + touchScrollOffset;
            int nextYPosition = (int)Math.Round(monthRowHeight * (week + 1)) + dayInWeekHeaderHeight + touchScrollOffset;

            for (int dayNr = 0; dayNr < VisibleDaysInWeek; dayNr++)
            {
                // Workdays-only printing maps the column to that workday's offset within the week.
                int weekday = paintOptions is { MonthOnlyWorkdays: true }
                                  ? getDayFromWorkDayIndex(dayNr)
                                  : dayNr;
                DateTime dateTime;
                // At the end of the DateTime range, day offsets are capped at the days left, so
                // the additions cannot overflow. The loop stops once the last representable day
                // has been drawn.
                if (end == DateTime.MaxValue)
                {
                    int diff = (end - startOfMonth).Days;
                    dateTime = startOfMonth + new TimeSpan(Math.Min(week * 7 + weekday, diff), 0, 0, 0);
                }
                else
                {
                    dateTime = startOfMonth + new TimeSpan(week * 7 + weekday, 0, 0, 0);
                }

                // Printed day labels are black. On the screen their color alternates with the
                // parity of the month.
                Color dayColor = paintToPrinter ? Color.Black : getHeaderColorForDay(dateTime);

                // Left
                xPosition = (int)Math.Round(monthColumnWidth * dayNr) + LEFTMARGIN;
                // Right
                
                int nextXPosition = dayNr < VisibleDaysInWeek - 1 || paintToPrinter
                                        ? (int)Math.Round(monthColumnWidth * (dayNr + 1)) + LEFTMARGIN
                                        : InnerWidth - 1;

                // The last screen column's right edge is pinned to InnerWidth - 1, next to the
                // scrollbar. Cells after the first column skip one pixel on the left, and each
                // cell skips one pixel at the top, so the grid lines stay visible.
                Brush bgBrush = getBackgroundBrushForDay(dateTime, paintToPrinter);

                ex.FillRectangle(
                                 bgBrush, xPosition + (xPosition > LEFTMARGIN ? 1 : 0),
                                 yPosition + 1 + (!isHeaderTransparent ? headerHeight : 0),
                                 nextXPosition - xPosition - (xPosition > LEFTMARGIN ? 1 : 0),
                                 nextYPosition - yPosition - 1 - (!isHeaderTransparent ? headerHeight : 0));

                // A selected day also gets its header band filled with the selection brush, unless
                // the header is transparent and the cell fill already covers it.
                if (isSelected(dateTime) && !paintToPrinter && !isHeaderTransparent)
                {
                    ex.FillRectangle(bgBrush, xPosition + (xPosition > LEFTMARGIN ? 1 : 0), yPosition + 1,
                                     nextXPosition - xPosition - (xPosition > LEFTMARGIN ? 1 : 0), headerHeight);
                }

                // Highlight current day
                bool isTodayColorTransparent =
                    ParentControl.CalendarColors.TodayHeaderBackgroundStart ==
                    ParentControl.CalendarColors.TodayHeaderBackgroundEnd &&
                    ParentControl.CalendarColors.TodayHeaderBackgroundStart ==
                    getBackgroundBrushForDayNotSelected(dateTime).Color;

                if (!paintToPrinter)
                {
                    // Today gets a gradient over its header band, inset by one pixel, and a border
                    // around the whole cell.
                    if (dateTime == DateTime.Now.Date && !isTodayColorTransparent)
                    {
                        var cellRectangle = new Rectangle(xPosition, yPosition, nextXPosition - xPosition + 1,
                                                          nextYPosition - yPosition + 1);
                        var rect = cellRectangle;
                        rect.Height = headerHeight;
                        ++rect.Y;
                        ++rect.X;
                        rect.Width -= 2;
                        
                        using (Brush b = CommonPaintUtils.CreateLinearGradientBrush(
                                                                                    cellRectangle,
                                                                                    ParentControl.CalendarColors
                                                                                        .TodayHeaderBackgroundStart,
                                                                                    ParentControl.CalendarColors
                                                                                        .TodayHeaderBackgroundEnd,
                                                                                    LinearGradientMode.Vertical))
                        {
                            ex.FillRectangle(b, rect);
                        }

                        using (var p = new Pen(ParentControl.CalendarColors.MonthViewTodayBorder))
                        {
                            // The border rectangle is pulled in on the side facing the previous
                            // cell, so it does not cover the grid line.
                            ex.DrawRectangle(p, cellRectangle.Left + (xPosition > LEFTMARGIN ? 1 : 0), cellRectangle.Top + 1,
                                                cellRectangle.Width - 2 - (xPosition > LEFTMARGIN ? 1 : 0), cellRectangle.Height - 3);
                        }
                    }
                }

                // The text will be printed to day cell, but only if
                // day cell will be wide enough to write at least one character
                if (monthColumnWidth >= 2 * weekTextLeftMargin + ellipseAroundDayDiameter)
                {
                    // Print number day in month and month

                    string dayNumberText = dateTime.Day.ToString();
                    // Labels are drawn only if the column fits the side margins and the today
                    // circle, e.g. 2 * 4 + 26 = 34 unscaled pixels. The month abbreviation stays
                    // empty unless the rule below asks for it.
                    string monthText = string.Empty;

                    // When the rows are scrolled up by more than half a header, e.g. below -19
                    // with a 38 px header, the top row's header is mostly hidden. The month label
                    // then moves to the first cell of the next row.
                    bool prependEmptyWeek = touchScrollOffset < -headerHeight / 2;

                    // A month abbreviation is shown on every 1st, on the first cell of the first
                    // fully visible row, and wherever the month differs from the previous cell.
                    if (dateTime.Day == 1 || (weekday == 0 && ((week == 0 && !prependEmptyWeek) || (week == 1 & prependEmptyWeek))) || dateTime.Month != prev.Month)
                    {
                        try
                        {
                            // "MMM" is formatted with the current culture. Near the DateTime
                            // limits the date can throw, and then the label is left empty.
                            monthText = dateTime.Date.ToString("MMM");
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // day is beyond week view, just ignore it
                        }
                    }

                    // Today's styling applies only on the screen.
                    bool isCurrentDay = !paintToPrinter && dateTime.Date == DateTime.Today;

                    // The month label uses today's font color on the current day. The day number
                    // uses the separate circle contrast color set just below.
                    Color dayInMonthColor = isCurrentDay ? ParentControl.CalendarColors.TodayHeaderFontColor : dayColor;

                    Color ellipsisContrastColor = isCurrentDay ? ParentControl.CalendarColors.HeaderTodayCircleFontColor : dayColor;

                    Size sizeday =
                        TextRenderer.MeasureText(ex, dayNumberText, fontDays,
                                                 new Size(int.MaxValue, int.MaxValue),
                                                 TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    
                    // The day number is centred on the today circle's centre: the cell's right
                    // edge minus the margin and half the diameter, minus half the text width.
                    // Example: right edge 200, margin 6, diameter 26, text 14 wide gives 200 - 6 -
                    // 13 - 7 = 174.
                    int x = nextXPosition - dayInWeekRightLeftMargin - ellipseAroundDayDiameter / 2 - sizeday.Width / 2;
                    // Vertically centred in the header band, nudged up one pixel.
                    int y = yPosition + headerHeight / 2 - sizeday.Height / 2 - 1;

                    // The circle behind today's number is drawn anti-aliased, and smoothing is
                    // restored right after, so the grid lines stay crisp.
                    if (!paintToPrinter && isCurrentDay)
                    {
                        ex.SmoothingMode = SmoothingMode.AntiAlias;

                        ex.FillEllipse(brushBackgroundDayEllipse,
                                       new RectangleF(
                                                      nextXPosition - dayInWeekRightLeftMargin -
                                                      ellipseAroundDayDiameter - 0.5f,
                                                      yPosition + headerHeight / 2 -
                                                      ellipseAroundDayDiameter / 2 - 0.5f, ellipseAroundDayDiameter,
                                                      ellipseAroundDayDiameter));

                        ex.SmoothingMode = SmoothingMode.Default;
                    }

                    // Write number day in month

                    DrawText(ex, dayNumberText, fontDays, new Point(x, y), ellipsisContrastColor, TextFormatFlags.NoPadding | TextFormatFlags.Left | TextFormatFlags.NoPrefix |
                                               TextFormatFlags.Top | TextFormatFlags.PreserveGraphicsClipping, paintToPrinter);

                    // Write appropriate months (day is first day of month or
                    // there is no month printed from this week)

                    Size sizemonth = new Size(0, 0);
                    // The month label sits left of the day number.
                    if (!string.IsNullOrEmpty(monthText))
                    {
                        sizemonth = TextRenderer.MeasureText(ex, monthText, fontDays,
                                                             new Size(int.MaxValue, int.MaxValue),
                                                             TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

                        // The label is drawn only if it fits between the cell's left margin and
                        // the day number. Otherwise sizemonth is reset to zero, so the week-number
                        // and weather checks do not reserve space for it.
                        if (x - (dayNr * monthColumnWidth) - sizemonth.Width - dayInWeekBetweenMonthAndDayNumberMargin -
                            weekTextLeftMargin > 0)
                        {
                            DrawText(ex, monthText, fontDays,
                                     new Point(x - sizemonth.Width - dayInWeekBetweenMonthAndDayNumberMargin, y),
                                     dayInMonthColor, TextFormatFlags.NoPrefix | TextFormatFlags.Top |
                                                      TextFormatFlags.PreserveGraphicsClipping,
                                     paintToPrinter);
                        }
                        else
                        {
                            sizemonth = new Size(0, 0);
                        }
                    }

                    // Events limit button

                    int dayAndWeekToInvisibleEventsIndex = week * VisibleDaysInWeek + weekday;
                    // The count, the button and the detail text all use the index week *
                    // VisibleDaysInWeek + weekday, the same layout as invisibleEvents and
                    // buttonsDetail.
                    int eventsInDay = invisibleEvents[dayAndWeekToInvisibleEventsIndex];
                    // Every button is restyled on every paint, so theme and font changes reach it
                    // without rebuilding the array.
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].TextColor =
                        ParentControl.CalendarColors.MoreEventsLinkColor;
                        
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].TextFont = controlLinkLabelFont;
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].TextFormatFlags =
                        TextFormatFlags.NoPadding
                        | TextFormatFlags.HorizontalCenter
                        | TextFormatFlags.EndEllipsis
                        | TextFormatFlags.VerticalCenter;
                    // A count of zero gives empty text. Hover uses that empty text to suppress the
                    // tooltip.
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].Text = GetButtonDetailText(eventsInDay);

                    // The button sits against the bottom of its row, buttonDetailHeight tall and
                    // as wide as the cell minus both side margins.
                    int buttonYPosition = (int)Math.Round(monthRowHeight * (week + 1) + dayInWeekHeaderHeight + touchScrollOffset - buttonDetailHeight);
                        
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].Location =
                        new Point((int)Math.Round(getColumnX(dayNr) + dayInWeekRightLeftMargin), buttonYPosition);
                        
                    buttonsDetail[dayAndWeekToInvisibleEventsIndex].Size =
                        new Size((int)monthColumnWidth - 2 * dayInWeekRightLeftMargin, buttonDetailHeight);

                    // The button shows only when events are hidden and the cell is wide enough. It
                    // is painted straight into this Graphics.
                    if (eventsInDay > 0 && columnWidth > 2 * dayInWeekRightLeftMargin)
                    {
                        buttonsDetail[dayAndWeekToInvisibleEventsIndex].Visible = true;
                            
                        buttonsDetail[dayAndWeekToInvisibleEventsIndex].Paint(e.Graphics, paintToPrinter);
                    }
                    else
                    {
                        // Hidden buttons still keep the location and size just set.
                        buttonsDetail[dayAndWeekToInvisibleEventsIndex].Visible = false;
                    }

                    Size sizenr = new Size(0, 0);

                    // Week numbers appear only in the first column, and only when the setting is
                    // on.
                    if (dayNr == 0 & showWeekNumbers)
                    {
                        // The week number is taken from the day three days after the row's first
                        // day, e.g. Thursday in a Monday week. The mid-week day decides which week
                        // a boundary week belongs to.
                        var weekNumberText = dateTime.AddDays(3).GetWeekNumber(ParentControl.WeekFirstDayOfWeek)
                                                     .ToString();

                        sizenr = MeasureText(e.Graphics, weekNumberText, fontWeekNumbers,
                                             new Size(int.MaxValue, int.MaxValue), 0, paintToPrinter);

                        // The number is drawn only if it fits in the cell together with the
                        // margins, the month label (plus its spacing) and the day number.
                        if (xPosition + 2 * dayInWeekRightLeftMargin + sizenr.Width + dayInWeekBetweenMargin +
                            sizemonth.Width + sizeday.Width + (sizemonth.Width != 0
                                                                   ? dayInWeekBetweenMonthAndDayNumberMargin
                                                                   : 0) < monthColumnWidth)
                        {
                            Color colorNr = paintToPrinter
                                                ? Color.Black
                                                : ParentControl.CalendarColors.MonthViewHeaderWeekNumbersColor;

                            DrawText(ex, weekNumberText, fontWeekNumbers,
                                     new Point(xPosition + weekTextLeftMargin, yPosition + headerHeight / 2 - sizenr.Height / 2), colorNr,
                                     TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping, paintToPrinter);
                        }
                    }

                    DateOnly dateOnly = DateOnly.FromDateTime(dateTime);

                    // Weather icons are screen-only and need weather enabled and a forecast for
                    // that exact date.
                    if (!paintToPrinter && ParentControl.IsWeatherEnabled && ParentControl.DayForecasts.ContainsKey(dateOnly))
                    {
                        WeatherForecastDayRecord todayForecast = ParentControl.DayForecasts[dateOnly];

                        if (todayForecast != null)
                        {
                            Image inverted;
                            bool bInvert = false;

                            // Icons target 16 by 16 pixels before DPI scaling.
                            Size targetSize = ScaleUtils.Scale(factor, new Size(16, 16));

                            Image image = CalendarView.GetWeatherIconImage(Program.WeatherProvider
                                                                                  .GetWeatherIconForCode(
                                                                                   todayForecast.Day.Icon))
                                                      ?.GetSuitableImageForSize(ex, targetSize);

                            // When the header text color is very bright (brightness above 0.85),
                            // an inverted copy of the icon is drawn and disposed afterwards.
                            // Otherwise the cached image itself is drawn and not disposed here.
                            if (dayInMonthColor.GetBrightness() > 0.85)
                            {
                                inverted = CommonPaintUtils.MakeInvertedImage(image);
                                bInvert = true;
                            }
                            else
                            {
                                inverted = image;
                            }

                            if (inverted != null)
                            {
                                int xpos;
                                int ypos = yPosition + headerHeight / 2 - targetSize.Height / 2;

                                // In the first column with week numbers, the icon moves right past
                                // the week number.
                                if (dayNr == 0 & showWeekNumbers)
                                {
                                    xpos = xPosition + dayInWeekRightLeftMargin + sizenr.Width + dayInWeekBetweenMargin;
                                }
                                else
                                {
                                    xpos = xPosition + dayInWeekRightLeftMargin;
                                }

                                // The icon is drawn and registered for hover only if it fits in
                                // the cell with the week number, the month label and the day
                                // number.
                                if ((2 * dayInWeekRightLeftMargin) + sizenr.Width + dayInWeekBetweenMargin +
                                    targetSize.Width + dayInWeekBetweenMargin + sizemonth.Width + sizeday.Width <
                                    monthColumnWidth)
                                {
                                    var iconRectangle = new Rectangle(xpos, ypos, targetSize.Width, targetSize.Height);

                                    weatherIconRegions.Add(dateOnly, iconRectangle);

                                    ex.DrawImage(inverted, iconRectangle,
                                                 new Rectangle(0, 0, inverted.Width, inverted.Height),
                                                 GraphicsUnit.Pixel);
                                }
                            }

                            if (bInvert)
                            {
                                inverted?.Dispose();
                            }
                        }
                    }
                }

                // Stops at the last representable day, so later cells do not repeat it.
                if (dateTime == DateTime.MaxValue.Date)
                {
                    break;
                }

                prev = dateTime;
            }
        }
        
        // Background vertical splitters
        {
            // The screen draws one extra line at the right edge next to the scrollbar. On paper
            // the right edge comes from the frame.
            int count = paintToPrinter ? VisibleDaysInWeek : VisibleDaysInWeek + 1;

            for (int i = 0; i < count; i++)
            {
                // The last screen line is pinned to InnerWidth - 1, matching the cell fill edge.
                xPosition = i < count - 1 | paintToPrinter ? (int)Math.Round(monthColumnWidth * i) + LEFTMARGIN : InnerWidth - 1;

                // No left border
                if (i > 0)
                {
                    Pen borderPen = paintToPrinter ? Pens.Black : penHeaderBorder;
                    Pen gridPen = penTransparent ?? penStrongerLine;

                    ex.DrawLine(borderPen, xPosition, 1, xPosition, dayInWeekHeaderHeight);

                    ex.DrawLine(gridPen, xPosition, dayInWeekHeaderHeight + 1, xPosition, PaintRectangle.Height);
                }
            }
        }

        // One horizontal border on the top of each week
        for (int week = 0; week < internalVisibleWeeks; week++)
        {
            // A line on top of each row, shifted with the rows.
            yPosition = (int)Math.Round(monthRowHeight * week) + dayInWeekHeaderHeight + touchScrollOffset;

            Pen gridPen = penTransparent ?? penStrongerLine;

            // The top row's line spans the full width, over the scrollbar column. The other lines
            // stop at InnerWidth.
            ex.DrawLine(gridPen, 0, yPosition, week == 0 || paintToPrinter ? PaintRectangle.Width : InnerWidth,
                        yPosition);
        }

        // On paper: a frame around the whole grid plus a line under the weekday strip.
        if (paintToPrinter)
        {
            // Borders
            e.Graphics.DrawRectangle(Pens.Black, new Rectangle(0, 0, PaintRectangle.Width, PaintRectangle.Height));
            e.Graphics.DrawLine(Pens.Black, 0, dayInWeekHeaderHeight, PaintRectangle.Width, dayInWeekHeaderHeight);
        }

        penTransparent?.Dispose();

        // Events
        e.Graphics.SmoothingMode = ParentControl.DrawRoundRectangles ? SmoothingMode.AntiAlias : SmoothingMode.None;

        DateTime weekStart;
        for (int week = 0; week < internalVisibleWeeks; week++)
        {
            try
            {
                weekStart = startOfMonth + new TimeSpan(7 * week, 0, 0, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                break;
            }

            // EventsToShow is walked in runs of consecutive events from the same folder. Within
            // each run, multi-day bars are drawn before single-day ones, and folder colors are set
            // at most once per stretch.
            Folder lastFolder = null;
            int lastEventIndex = 0;
            int firstEventIndexInGroup = 0;

            // The index runs up to Count, one past the last event, so the final run is flushed.
            while (ParentControl.EventsToShow != null && lastEventIndex <= ParentControl.EventsToShow.Count && ParentControl.EventsToShow.Count > 0)
            {
                // The first event starts the first run.
                if (lastEventIndex == 0)
                {
                    lastFolder = ParentControl.EventsToShow[lastEventIndex].Folder;
                }

                // Speed optimization
                if (lastEventIndex == ParentControl.EventsToShow.Count ||
                    !ParentControl.EventsToShow[lastEventIndex].Folder.Equals(lastFolder))
                {
                    // First pass - draw all multiday events in that group
                    bool switchToFolder = true;

                    // A run ends when the folder changes or the list ends. Its events are then
                    // drawn for this week.
                    for (int i = firstEventIndexInGroup; i < lastEventIndex; i++)
                    {
                        EventItem ev = ParentControl.EventsToShow[i];

                        // Multi-day bars are drawn first, so single-day bars of the same run paint
                        // over them if they overlap.
                        if (ev.IsInWeek(weekStart) && ev.IsMultiday())
                        {
                            // With category colors every event picks its own preset. An event from
                            // a different calendar uses its own preset and forces the run's folder
                            // preset back in for the next ordinary event. Otherwise the folder
                            // preset is applied once.
                            if (ParentControl.UseCategoryColors)
                            {
                                updateColorSettings(ev);
                            }
                            else if (ev.Flags.HasFlag(ScheduleFlags.FromDifferentCalendar))
                            {
                                updateColorSettings(ev);
                                switchToFolder = true;
                            }
                            else if (switchToFolder)
                            {
                                updateColorSettings(lastFolder);
                                switchToFolder = false;
                            }


                            drawEvent(ex, ev, weekStart, week);
                        }
                    }

                    // Second pass - draw all single day events in that group
                    for (int i = firstEventIndexInGroup; i < lastEventIndex; i++)
                    {
                        EventItem ev = ParentControl.EventsToShow[i];

                        if (ev.IsInWeek(weekStart) && !ev.IsMultiday())
                        {
                            if (ParentControl.UseCategoryColors)
                            {
                                updateColorSettings(ev);
                            }
                            else if (ev.Flags.HasFlag(ScheduleFlags.FromDifferentCalendar))
                            {
                                updateColorSettings(ev);
                                switchToFolder = true;
                            }
                            else if (switchToFolder)
                            {
                                updateColorSettings(lastFolder);
                                switchToFolder = false;
                            }

                            drawEvent(ex, ev, weekStart, week);
                        }
                    }

                    // The next run starts where this one ended, with the folder of the event that
                    // broke the run.
                    firstEventIndexInGroup = lastEventIndex;

                    if (lastEventIndex < ParentControl.EventsToShow.Count)
                    {
                        lastFolder = ParentControl.EventsToShow[lastEventIndex].Folder;
                    }
                }

                lastEventIndex++;
            }


            // While creating by drag or typing the first title, the pending range is drawn as a
            // bar, with FolderNew's colors, in each week it touches. A null event stands for it.
            if (Mode == UserMode.Creating || Mode == UserMode.InitialEditing)
            {
                updateColorSettings(ParentControl.FolderNew);

                if (internalSelectedStartDate.IsInWeek(internalSelectedEndDate, weekStart))
                {
                    drawEvent(ex, null, weekStart, week);
                }
            }
        }
        
        // Removes the printer translation that DrawHeader applied.
        e.Graphics.ResetTransform();
    }

    public override void Zoom(double ratio)
    {
    }

    /// <summary>
    /// Touch panning. At the start of a pan any title editing is saved and the editor closed.
    /// Vertical pans add to touchScrollOffset. Crossing above zero moves the grid one week earlier
    /// and takes one row height off the offset. Going past minus one row moves it a week later.
    /// Example: row 100, offset -10, pan +25 gives 15, then -85 with the start 7 days earlier.
    /// </summary>
    public override void Pan(PanState state, PanDirection direction, int pixels)
    {
        if (state == PanState.Begin)
        {
            if (Mode == UserMode.InitialEditing || Mode == UserMode.Editing)
            {
                SaveActual();
                Mode = UserMode.SelectedExisting;
                TextBox.Visible = false;
                ParentControl.Focus();
                ParentControl.Invalidate();
            }
        }

        if (direction == PanDirection.Vertical)
        {
            int oldOffset = touchScrollOffset;
            touchScrollOffset += pixels;

            if (touchScrollOffset > 0)
            {
                touchScrollOffset -= (int)monthRowHeight;
                monthStartDate -= new TimeSpan(7, 0, 0, 0);
                ParentControl.UpdateFolderQuery();
            }
            else if (touchScrollOffset < -monthRowHeight)
            {
                touchScrollOffset += (int)monthRowHeight;
                monthStartDate += new TimeSpan(7, 0, 0, 0);
                ParentControl.UpdateFolderQuery();
            }
            else if (oldOffset == 0 && touchScrollOffset != oldOffset)
            {
                // Leaving offset zero also re-queries, because an extra row becomes visible.
                ParentControl.UpdateFolderQuery();
            }

            // Every vertical pan repaints and reports the visible range, even without a week
            // change.
            ParentControl.Invalidate();
            ParentControl.VisibleRangeUpdated();
        }
    }

    public override void TouchScrollTimerTick()
    {
    }

    /// <summary>
    /// Reallocates the per-cell arrays for the current week count, plus two spare rows of seven
    /// columns. It then creates a fresh, hidden button for each cell, with its index as Tag and
    /// handlers attached, and finishes with RefreshEvents.
    /// </summary>
    internal void NumberOfWeeksChanged()
    {
        numberOfEventsInDay = new int[7 * (VisibleWeeks + 2)];
        buttonsDetail = new controlFocuslessButton[7 * (VisibleWeeks + 2)];

        // All buttons share one image instance.
        Bitmap dotsImage = Properties.Resources.dots_button;

        for (int i = 0; i < 7 * (VisibleWeeks + 2); i++)
        {
            buttonsDetail[i] = new controlFocuslessButton(dotsImage);
            buttonsDetail[i].Visible = false;
            buttonsDetail[i].Location = new Point(0, 0);
            buttonsDetail[i].Type = controlFocuslessButton.ButtonType.HighlightOnly;
            buttonsDetail[i].Tag = i;
            buttonsDetail[i].TextFont = controlLinkLabelFont;
            buttonsDetail[i].NeedRefresh += ButtonDetail_NeedRefresh;
            buttonsDetail[i].Click += ButtonDetail_Click;
        }

        RefreshEvents();
    }

    /// <summary>
    /// Decides whether slot order fits in the day's cell, for days in view. The slot fits without a
    /// button if it is the day's last event, is under MaximumPrintableEvents, and nothing in the
    /// cell is hidden yet. Failing that, it fits if it is under the with-button limit. Example:
    /// limits 3 and 2 with 4 events: slot 2 is hidden.
    /// </summary>
    public bool IsOrderPrintableInDay(DateTime dateTime, int order, bool updateInvisibleEvents)
    {
        // Days outside the laid-out range, or non-workdays in workday printing, have no column, so
        // nothing there fits.
        int column = getWeekColumn(dateTime);
        if (column == -1)
        {
            return false;
        }
        
        int row = getWeekNrFromDate(dateTime);
        if (row == -1)
        {
            return false;
        }

        int invisible = invisibleEvents[row * VisibleDaysInWeek + column];

        // True when no later slot exists in this day, so no button space has to be kept.
        bool visible = numberOfEventsInDay[row * VisibleDaysInWeek + column] <= order + 1;

        if (visible && order < MaximumPrintableEvents && invisible == 0)
        {
            return true;
        }

        if (order < MaximumPrintableEventsWithButtonDetail)
        {
            return true;
        }

        // A hidden slot is counted only on request, so plain checks can call this freely.
        if (updateInvisibleEvents)
        {
            AddInvisibleEventInDay(column, row);
        }

        return false;
    }

    /// <summary>
    /// Clamps a date into the laid-out range, including the extra scroll row.
    /// </summary>
    public DateTime CropDateTimeToCurrentView(DateTime dateTime)
    {
        if (dateTime < internalMonthStartDate)
        {
            return internalMonthStartDate;
        }

        if (dateTime > internalMonthEndDate)
        {
            return internalMonthEndDate;
        }

        return dateTime;
    }

    /// <summary>
    /// Uses the row-major index shared by invisibleEvents and buttonsDetail.
    /// </summary>
    public void AddInvisibleEventInDay(int dayIndex, int weekNumber)
    {
        invisibleEvents[weekNumber * VisibleDaysInWeek + dayIndex]++;
    }

    /// <summary>
    /// Checks a bar spanning several days of one row. The event is clipped to the week and to the
    /// view, its first and last columns are found, and the slot must fit in every day the bar
    /// crosses. If any day fails the whole bar is hidden and, on request, counted in every column
    /// it spans.
    /// </summary>
    public bool IsEventPrintableInWeek(IEvent myevent, DateTime startWeekDateTime, int order, bool updateInvisibleEvents,
        bool overlapsWeek)
    {
        // Make sure that values are in current view
        startWeekDateTime = CropDateTimeToCurrentView(startWeekDateTime);
        // The week ends one minute before the start of the next week, clipped to the view.
        DateTime endWeekDateTime = CropDateTimeToCurrentView(startWeekDateTime.AddDays(VisibleDaysInWeek).AddMinutes(-1));

        int row = getWeekNrFromDate(startWeekDateTime);
        if (row == -1)
        {
            return false;
        }

        // An event starting after this week's end is not drawn here.
        if (myevent.StartLocal > endWeekDateTime)
        {
            return false;
        }

        DateTime eventStart;
        if ((myevent.StartLocal < startWeekDateTime))
        {
            eventStart = startWeekDateTime;
        }
        else
        {
            eventStart = myevent.StartLocal;
        }
        
        DateTime eventEnd;
        if (myevent.EndLocal > endWeekDateTime)
        {
            eventEnd = endWeekDateTime;
        }
        else
        {
            eventEnd = myevent.EndLocal;
            // All-day events end at the next midnight, so a minute is taken off to keep the last
            // column right. Example: Monday 00:00 to Wednesday 00:00 covers columns 0 and 1 in a
            // Monday week.
            if (myevent.IsAllDay())
            {
                eventEnd = eventEnd.AddMinutes(-1);
            }
        }
        
        eventStart = CropDateTimeToCurrentView(eventStart);
        eventEnd = CropDateTimeToCurrentView(eventEnd);

        int startColumn = getWeekColumn(eventStart);
        int endColumn = getWeekColumn(eventEnd);

        bool printable = true;

        // A start column of -1, for a day outside the view, is raised to 0.
        for (int column = Math.Max(0, startColumn); column <= endColumn; column++)
        {
            // The column difference is turned back into a date, because IsOrderPrintableInDay
            // works on dates.
            var weekday = eventStart.AddDays(column - startColumn);

            if (!IsOrderPrintableInDay(weekday, order, false))
            {
                printable = false;
                break;
            }
        }
        
        if (!printable && updateInvisibleEvents)
        {
            for (int column = Math.Max(0, startColumn); column <= endColumn; column++)
            {
                AddInvisibleEventInDay(column, row);
            }
        }

        return printable;
    }
    /// <summary>
    /// Finds the row for weekStartDateTime and the event's slot in it, and gives up if either is
    /// missing. Single-day all-day events, and events starting and ending on the same date, are
    /// checked in their start day only. Everything else goes through the week check.
    /// </summary>
    public bool IsEventPrintable(IEvent myevent, DateTime weekStartDateTime, bool updateInvisibleEvents = false)
    {
        // Compares the rows of the event's start and end and passes the result on to the week
        // check.
        bool overlapsInNextWeek = getWeekNrFromDate(myevent.StartLocal) != getWeekNrFromDate(myevent.EndLocal);
        bool isAllDayEvent = myevent.IsAllDay();
        bool startDateIsEndDate = myevent.EndLocal.Date == myevent.StartLocal.Date;
        bool isMultiday = myevent.IsMultiday();

        int weekNr = getWeekNrFromDate(weekStartDateTime);

        if (weekNr == -1)
        {
            return false;
        }

        int order = GetEventOrder(myevent, weekNr);
        if (order == -1)
        {
            return false;
        }

        if (isAllDayEvent && !isMultiday || startDateIsEndDate)
        {
            return IsOrderPrintableInDay(myevent.StartLocal, order, updateInvisibleEvents);
        }

        return IsEventPrintableInWeek(myevent, weekStartDateTime, order, updateInvisibleEvents, overlapsInNextWeek);
    }

    #region Drawing helpers

    /// <summary>
    /// Switching to an equal preset does nothing. Otherwise the inactive border pen is disposed and
    /// rebuilt from the new preset's NonactiveEventBorder color.
    /// </summary>
    private void updateColorSettings(ColorPreset preset)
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
        }
    }

    /// <summary>
    /// Anything that is not a Folder gets the default preset. A folder gets a new preset from its
    /// color, unless the current preset already has that base color and is not an invitation
    /// preset. A text box showing a new, unsaved event is recolored to match.
    /// </summary>
    private void updateColorSettings(IViewProvider viewProvider)
    {
        var folder = viewProvider as Folder;

        if ((object)folder == null)
        {
            updateColorSettings(ColorPreset.Default);
        }
        else
        {
            Color folderColor = UIUtils.GetFolderColor(folder);

            if (currentColors == null || currentColors.BaseColor != folderColor || currentColors.Invitation)
            {
                updateColorSettings(new ColorPreset(folderColor, false,
                                                    ParentControl.CalendarColors.UseTransparencyForUnselectedEvents ||
                                                    ParentControl.CalendarColors.UseLinearGradientsForEvents));
            }
        }

        if (TextBox.Visible && !(TextBox.Tag is EventItem))
        {
            TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;
            TextBox.BackColor = currentColors.ActiveBackgroundLeft;
        }
    }

    /// <summary>
    /// Events from a different calendar get a preset from their folder's color built with the
    /// second argument set. Without category coloring, or without categories, the folder's preset
    /// is used. Otherwise the first display category's color is used, with the default preset as
    /// fallback. The text box is recolored if it is editing this event.
    /// </summary>
    private void updateColorSettings(EventItem item)
    {
        if (item.Flags.HasFlag(ScheduleFlags.FromDifferentCalendar))
        {
            updateColorSettings(
                                new ColorPreset(UIUtils.GetFolderColor(item.Folder), true));
        }
        else if (!ParentControl.UseCategoryColors || !item.HasCategory)
        {
            updateColorSettings(item.Folder);
        }
        else
        {
            // Use category color of the first category

            updateColorSettings(Categories.CommonOperations.GetDisplayCategories(item)
                                                .Select(c => new ColorPreset(c.GetDrawingColor()))
                                                .FirstOrDefault() ?? ColorPreset.Default);
        }

        if (TextBox.Visible && item.Equals(TextBox.Tag))
        {
            TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;

            TextBox.BackColor = currentColors.ActiveBackgroundLeft;
        }
    }

    /// <summary>
    /// Invitation borders are drawn only when the theme enables them.
    /// </summary>
    private void DrawEventInvitationBorder(Graphics ex, Pen penEventIsInvitationBorder, RectangleF rect, int radius)
    {
        if (ParentControl.CalendarColors.RenderEventInvitationsBorders)
        {
            ex.DrawRoundRectangle(penEventIsInvitationBorder, rect.X, rect.Y, rect.Width, rect.Height, radius);
        }
    }

    /// <summary>
    /// Draws one event bar, or the pending new range when myevent is null, in the given week row.
    /// Rows past the spare rows are skipped, and so are items whose Type is
    /// RecurringItemType.Instance. The bar gets a fill, a border chosen by selection, invitation
    /// and theme, and then an optional start time, icons and title.
    /// </summary>
    private void drawEvent(Graphics ex, EventItem myevent, DateTime weekstartdate, int weeknr)
    {
        // The DPI factor scales the corner radius and the icons.
        SizeF scaleFactor = ScaleUtils.GetScaleFactor(ParentControl);

        if (weeknr == -1 || weeknr > VisibleWeeks + 1)
        {
            return;
        }

        if (myevent == null || myevent.Type != RecurringItemType.Instance)
        {
            bool paintToPrinter = paintOptions?.PaintToPrinter ?? false;
            bool printInGrayscale = paintToPrinter && (paintOptions?.PrintInGrayscale ?? false);

            // Font per event: italic for events from another calendar, strikethrough for cancelled
            // ones, plain otherwise. The pending bar uses plain.
            Font eventFont = myevent != null && myevent.Flags.HasFlag(ScheduleFlags.FromDifferentCalendar) ? fontCaptionItalic : 
                myevent != null && myevent.Status == ScheduleStatus.Cancelled ? fontCaptionStrikethrough : fontCaption;

            Rectangle rectangleOfEvent =
                GetEventItemRectangle(myevent, weekstartdate, null, paintToPrinter);

            // Bars whose slot does not fit in this week are skipped. invisibleEvents already
            // counted them.
            if (myevent != null && !IsEventPrintable(myevent, weekstartdate))
            {
                return;
            }

            if (rectangleOfEvent.Width > 0 && rectangleOfEvent.Height > 0)
            {
                // Selected events get the highlighted fill and the active border on the screen.
                bool isFooiEvent = ParentControl.SelectedEventsContainsItem(myevent);

                int radius;
                if (ParentControl.DrawRoundRectangles)
                {
                    // The corner radius is 8 on screen and 4 on paper, both DPI-scaled. It is 0
                    // when rounding is off.
                    radius = ScaleUtils.Scale(scaleFactor, paintToPrinter ? 4 : 8);
                }
                else
                {
                    radius = 0;
                }

                using (Brush b = GetEventBackgroundBrush(myevent, rectangleOfEvent, isFooiEvent && !paintToPrinter, 
                                                         currentColors, 
                                                         printInGrayscale))
                {
                    // On paper the fill stays one pixel inside the rectangle. On the screen it is
                    // inset by one pixel on the left.
                    if (paintToPrinter)
                    {
                        ex.FillRoundRectangle(b, rectangleOfEvent.X, rectangleOfEvent.Y, rectangleOfEvent.Width - 1,
                                              rectangleOfEvent.Height - 1, radius);
                    }
                    else
                    {
                        ex.FillRoundRectangle(b, rectangleOfEvent.X + 1, rectangleOfEvent.Y,
                                              rectangleOfEvent.Width - 2, rectangleOfEvent.Height, radius, 
                                              true, 
                                              true);
                    }
                }

                // Text colors come from the shared base helpers with the current preset, and
                // grayscale printing is honoured.
                Color contentTextColor = GetEventContentTextColor(myevent, isFooiEvent && !paintToPrinter, 
                                                                  currentColors, 
                                                                  printInGrayscale);
                Color infoTextColor = GetEventBackgroundColor(myevent, isFooiEvent, 
                                                              currentColors, 
                                                              printInGrayscale);

                    // The border rectangle is one pixel smaller, so its stroke stays inside the
                    // fill.
                    Rectangle borderRectangle = rectangleOfEvent;
                    borderRectangle.Width--;
                    borderRectangle.Height--;

                    if (!paintToPrinter)
                    {
                        // On the screen, the pending bar and selected events get the thick active
                        // border, inset by half the pen width so the stroke stays inside.
                        if (myevent == null | isFooiEvent)
                        {
                            ex.DrawRoundRectangle(penEventActiveBorder,
                                                  borderRectangle.X + penEventActiveBorder.Width / 2f,
                                                  borderRectangle.Y + penEventActiveBorder.Width / 2f,
                                                  borderRectangle.Width - penEventActiveBorder.Width / 2f,
                                                  borderRectangle.Height - penEventActiveBorder.Width / 2f, radius);
                        }
                        else if (myevent.IsInvitation)
                        {
                            DrawEventInvitationBorder(ex, penEventIsInvitationBorder, borderRectangle, radius);
                        }
                        else
                        {
                            // Theme-enabled borders are 20 units darker per channel than the
                            // preset's border, clamped at zero.
                            if (ParentControl.CalendarColors.RenderEventBorders)
                            {
                                using (
                                    var p = new Pen(
                                                    Color.FromArgb(Math.Max(0, penEventInactiveBorder.Color.R - 20),
                                                                   Math.Max(0, penEventInactiveBorder.Color.G - 20),
                                                                   Math.Max(0, penEventInactiveBorder.Color.B - 20))))
                                {
                                    ex.DrawRoundRectangle(p, borderRectangle, radius);
                                }
                            }
                            else if (currentColors != null &&
                                     currentColors.BackgroundLeft.GetYiqContrast(
                                                                                 ParentControl.CalendarColors
                                                                                     .NonWorkingHoursBackground) < 20)
                            {
                                // Without theme borders, an outline in the content text color is
                                // added when the bar's background is too close to the non-working
                                // background (YIQ contrast below 20).
                                using (var p = new Pen(currentColors.ContentText))
                                {
                                    ex.DrawRoundRectangle(p, rectangleOfEvent.X, rectangleOfEvent.Y,
                                                          rectangleOfEvent.Width, rectangleOfEvent.Height, radius);
                                }
                            }
                        }
                    }
                    else if (printInGrayscale ||
                             paintToPrinter && !printInGrayscale && ParentControl.UseCategoryColors &&
                             myevent != null && !myevent.HasCategory)
                    {
                        // Print contour if event is black and printing in color
                        ex.DrawRoundRectangle(Pens.Gray, borderRectangle, radius);
                    }
                    else
                    {
                        // Printed bars in color get a border 10 units darker per channel than the
                        // preset's border.
                        using (
                            var p = new Pen(Color.FromArgb(Math.Max(0, penEventInactiveBorder.Color.R - 10),
                                                           Math.Max(0, penEventInactiveBorder.Color.G - 10),
                                                           Math.Max(0, penEventInactiveBorder.Color.B - 10))))
                        {
                            ex.DrawRoundRectangle(p, borderRectangle, radius);
                        }
                    }

                    // Text is skipped only for the selected event while its title is being edited,
                    // because the text box covers it.
                    if (myevent == null || !isFooiEvent || Mode != UserMode.Editing)
                    {
                        string summary = "";


                        // Title text: "Summary; Location", the location alone, or the no-title
                        // text. The pending bar shows the enter-title prompt while creating.
                        if (myevent != null)
                        {
                            if (!string.IsNullOrEmpty(myevent.Summary))
                            {
                                summary = myevent.Summary;

                                if (!string.IsNullOrEmpty(myevent.Location))
                                {
                                    summary += $"; {myevent.Location}";
                                }
                            }
                            else if (!string.IsNullOrEmpty(myevent.Location))
                            {
                                summary += myevent.Location;
                            }

                            if (summary.IsNullOrEmpty())
                            {
                                summary = LocalRes2.NoTitle;
                            }
                        }
                        else if (Mode == UserMode.Creating)
                        {
                            summary = controlCalendar_base.EnterTitle;
                        }

                        // Text needs a bar wider than both side margins and taller than 4 pixels.
                        if (rectangleOfEvent.Width > 2 * weekTextLeftMargin && rectangleOfEvent.Height > 4)
                        {
                            // The text line is fontHeight tall and vertically centred in the bar.
                            Rectangle rectangleOfSummaryText = new Rectangle(
                                                                             rectangleOfEvent.X + eventRightLeftMargin,
                                                                             rectangleOfEvent.Y + (rectangleOfEvent.Height - fontHeight) / 2,
                                                                             rectangleOfEvent.Width - eventRightLeftMargin * 2,
                                                                             fontHeight);
                            // Timed events get their short start time in the hours font. The title
                            // is shifted right by the measured width of the time plus a space.
                            if (myevent != null && !myevent.IsAllDay())
                            {
                                var time = myevent.StartLocal.DateTimeToShorterTime();
                                var s = $"{time} ";
                                
                                Size timeSizeText = MeasureText(ex,
                                                        s,
                                                        fontHours,
                                                        new Size(int.MaxValue, int.MaxValue),
                                                        TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix,
                                                        paintToPrinter);

                                DrawText(ex,
                                         time,
                                         fontHours,
                                         rectangleOfSummaryText,
                                         contentTextColor,
                                         TextFormatFlags.NoPadding | TextFormatFlags.Left | TextFormatFlags.NoPrefix |
                                         TextFormatFlags.EndEllipsis | TextFormatFlags.Bottom |
                                         TextFormatFlags.PreserveGraphicsClipping,
                                         paintToPrinter);

                                rectangleOfSummaryText.X += timeSizeText.Width;
                                rectangleOfSummaryText.Width -= timeSizeText.Width;
                            }

                            // The icon area runs from a DPI-scaled 30 pixels after the text start
                            // to the text's right edge, over the bar's full height.
                            RectangleF rectangleOfIcons = rectangleOfSummaryText;
                            rectangleOfIcons.Y = rectangleOfEvent.Y;
                            rectangleOfIcons.Height = rectangleOfEvent.Height;

                            const int plannedWidthInPixels = 30;

                            int step = ScaleUtils.Scale(ParentControl, plannedWidthInPixels);

                            rectangleOfIcons.X = rectangleOfSummaryText.X + step + eventRightLeftMargin -
                                                 ScaleUtils.Scale(ParentControl, 2);
                            rectangleOfIcons.Width = rectangleOfSummaryText.Right - rectangleOfIcons.X;

                            // EventIconsManager.Draw returns the width its icons took, which is
                            // taken from the title width, so the title ellipsis stops before the
                            // icons.
                            if (myevent != null)
                            {
                                rectangleOfSummaryText.Width = rectangleOfSummaryText.Width - 
                                                               EventIconsManager.Draw(myevent, ex, rectangleOfIcons, 0,
                                    contentTextColor, infoTextColor,
                                    paintToPrinter ? new SizeF(1, 1) : scaleFactor);
                            }

                        
                            DrawText(ex, summary, eventFont, rectangleOfSummaryText,
                                     contentTextColor,
                                     TextFormatFlags.NoPadding | TextFormatFlags.Left |
                                     TextFormatFlags.EndEllipsis |
                                     TextFormatFlags.NoPrefix | TextFormatFlags.Bottom |
                                     TextFormatFlags.PreserveGraphicsClipping, paintToPrinter);
                        }
                    }
            }
        }
    }

    /// <summary>
    /// X position of a moment: the day's column left edge plus the time of day as a fraction of the
    /// column width. Example: column 2 at 101 px and 06:00 gives 202 + 25.25, rounded to 227. Days
    /// without a column give -1.
    /// </summary>
    private int getXByDateTime(DateTime datetime)
    {
        int column = getWeekColumn(datetime);

        if (column != -1)
        {
            float px = ((float)datetime.TimeOfDay.Ticks / new TimeSpan(24, 0, 0).Ticks) * monthColumnWidth;
            return (int)Math.Round(getColumnX(column) + px);
        }

        return -1;
    }

    /// <summary>
    /// Y of the first bar slot in the date's row: weekday strip, row header, plus one pixel, row
    /// top, another pixel and the scroll offset. Example: 40 + 38 + 1 + 100 for the second row,
    /// plus 1, gives 180. Dates outside the laid-out range, end exclusive, give -1.
    /// </summary>
    private int getYByDateTime(DateTime datetime)
    {
        if (datetime >= internalMonthStartDate && datetime < internalMonthEndDate)
        {
            // The row is counted from MonthStartDate, not the laid-out start.
            var diff = datetime - MonthStartDate;
            var row = (int)(diff.TotalDays / 7);

            return (int)Math.Round(dayInWeekHeaderHeight + headerHeight + 1 + (monthRowHeight * row)) + 1 +
                   touchScrollOffset;
        }

        return -1;
    }

    /// <summary>
    /// Maps a pixel to a date and time: column and row pick the day, and the position across the
    /// column becomes the time of day. Example: x 50 in a 101 px first column gives a ratio near
    /// 0.495, about 11:53. A miss returns false and the year-1 date, which equals
    /// DateTime.MinValue.
    /// </summary>
    protected bool GetDateTimeByClick(int x, int y, out DateTime ret)
    {
        int column = getColumnByClick(x, y);
        if (column == -1)
        {
            ret = new DateTime(1, 1, 1);
            return false;
        }

        int row = getRowByClick(x, y);
        if (row == -1)
        {
            ret = new DateTime(1, 1, 1);
            return false;
        }

        var ratio = (float)(x - getColumnX(column)) / monthColumnWidth;

        var time = new TimeSpan((long)(new TimeSpan(1, 0, 0, 0).Ticks * ratio));

        try
        {
            // Rows count from the laid-out start, so the extra scroll row maps to the week before
            // MonthStartDate.
            ret = internalMonthStartDate + new TimeSpan(7 * row + column, 0, 0, 0) + time;

            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            // Overflow at the end of the DateTime range yields MaxValue and false.
            ret = DateTime.MaxValue;
            return false;
        }
    }

    /// <summary>
    /// Like GetDateTimeByClick, but the column is not bounded, so x past the last column gives days
    /// beyond the row. Resizing and moving use it while the pointer may stray. It returns true
    /// whenever the row is valid, even when overflow set MaxValue.
    /// </summary>
    protected bool getDateTimeByClickRelative(int x, int y, out DateTime ret)
    {
        int column = getColumnByClickRelative(x, y);
        int row = getRowByClick(x, y);
        if (row == -1)
        {
            ret = new DateTime(1, 1, 1);
            return false;
        }

        float ratio = (x - getColumnX(column)) / monthColumnWidth;

        TimeSpan time = new TimeSpan((long)(new TimeSpan(1, 0, 0, 0).Ticks * ratio));

        try
        {
            ret = internalMonthStartDate + new TimeSpan(7 * row + column, 0, 0, 0) + time;
        }
        catch (ArgumentOutOfRangeException)
        {
            ret = DateTime.MaxValue;
            // day is beyond week view, just ignore it
        }

        return true;
    }

    /// <summary>
    /// Whole weeks from the laid-out start. Valid rows are 0 through VisibleWeeks + 1, covering
    /// both spare rows; anything else gives -1. Integer division truncates toward zero, so a date
    /// one to six days before the start also gives row 0.
    /// </summary>
    protected int getWeekNrFromDate(DateTime date)
    {
        int weekNr = date.Subtract(internalMonthStartDate).Days / 7;

        if (weekNr < 0 || weekNr > VisibleWeeks + 1)
        {
            weekNr = -1;
        }

        return weekNr;
    }

    #endregion

    #endregion

    /// <summary>
    /// The text box takes the FontCache font that matches TextRenderer's caption font, so edited
    /// text lines up with drawn titles. It is set only once a handle exists.
    /// </summary>
    private void SetTextBoxFont()
    {
        if (TextBox.IsHandleCreated)
        {
            TextBox.Font = FontCache.GetFontUsedByTextRenderer(fontCaption);
        }
    }

    /// <summary>
    /// The text box is shown and focused before its font is refreshed, which needs a handle.
    /// </summary>
    private void ShowTextBox()
    {
        TextBox.Visible = true;
        TextBox.Focus();

        SetTextBoxFont();
    }

    /// <summary>
    ///     Gets event at the location (can be null).
    /// </summary>
    /// <param name="location">The location.</param>
    /// <returns>Returns event according the given parameter.</returns>
    public override EventItem GetEventAtLocation(Point location)
    {
        // Without events there is nothing to hit. Otherwise the point is mapped to a day, and each
        // event is checked for its slot in that row and tested against the bar's vertical extent.
        if (ParentControl.EventsToShow == null)
        {
            return null;
        }

        if (GetDateTimeByClick(location.X, location.Y, out DateTime dateTime))
        {
            foreach (EventItem ev in ParentControl.EventsToShow)
            {
                int weekindex;
                int eventOrder;
                int y;

                // The row depends only on the clicked day, so it is the same for every event in
                // the loop.
                weekindex = getWeekNrFromDate(dateTime);

                // Rows outside the laid-out weeks end the search with no event.
                if (weekindex == -1 || weekindex >= internalVisibleWeeks)
                {
                    return null;
                }

                // An event with no slot ends the whole search, not just that event.
                eventOrder = GetEventOrder(ev, weekindex);

                if (eventOrder == -1)
                {
                    return null;
                }

                // The row's first day is found by adding weekindex * VisibleDaysInWeek days to the
                // laid-out start.
                DateTime weekStart = internalMonthStartDate.AddDays(weekindex * VisibleDaysInWeek);

                // Both branches apply the same rule: the event must cover the clicked day, be
                // drawn in this row, and the pointer must be within its bar.
                if (!ev.IsMultiday())
                {
                    if (!isInDay(ev, dateTime) || !IsEventPrintable(ev, weekStart))
                    {
                        continue;
                    }

                    // The bar's top is the row's first slot plus order * (eventHeight + 1). The
                    // test includes both edges.
                    y = getYByDateTime(dateTime) + eventOrder * (eventHeight + 1);

                    if (location.Y >= y && location.Y <= y + eventHeight)
                    {
                        return ev;
                    }
                }
                else
                {
                    if (!isInDay(ev, dateTime) || !IsEventPrintable(ev, weekStart))
                    {
                        continue;
                    }

                    y = getYByDateTime(dateTime) + eventOrder * (eventHeight + 1);

                    if (location.Y >= y && location.Y <= y + eventHeight)
                    {
                        return ev;
                    }
                }
            }
        }

        return null;
    }

    #region Mouse events

    /// <summary>
    /// Handles a press. Detail buttons get the first chance, and any that reacts claims the press.
    /// The right button cancels a drag-create, finishes a resize or move, and records the
    /// right-click day. Then an event under the pointer is selected, or an empty cell starts a
    /// selection and possible drag-create. Pending title edits are saved or turned into an event
    /// first.
    /// </summary>
    public override void MouseDown(object sender, MouseEventArgs e)
    {
        // Only the buttons of the VisibleWeeks full rows are polled.
        for (int i = 0; i < 7 * VisibleWeeks; i++)
        {
            buttonsDetail[i].MouseDown(sender, e);
            if (buttonsDetail[i].ActualButtonState != controlFocuslessButton.ButtonState.None)
            {
                clickingOnArrowButton = true;
                return;
            }
        }

        ParentControl.Focus();
        
        DateTime hitDate;

        if (e.Button == MouseButtons.Right)
        {
            ParentControl.Cursor = Cursors.Default;
            if (Mode == UserMode.Creating)
            {
                Mode = UserMode.Browsing;
                ParentControl.Invalidate();
            }
            else if (Mode == UserMode.ResizingUp || Mode == UserMode.ResizingBottom)
            {
                // A resize that collapsed the event to zero length gives it GridHeight minutes
                // before the update is committed.
                if (ParentControl.SelectedEvent.StartLocal == ParentControl.SelectedEvent.EndLocal)
                {
                    ParentControl.SetLocalEndForSelectedEvent(ParentControl.SelectedEvent.StartLocal +
                                                              new TimeSpan(0, ParentControl.GridHeight, 0));
                }

                Mode = UserMode.SelectedExisting;
                ParentControl.SelectedEventsEndUpdate();
                ParentControl.Invalidate();
            }
            else if (Mode == UserMode.Moving)
            {
                Mode = UserMode.SelectedExisting;
                ParentControl.SelectedEventsEndUpdate();
                selectedExistingOnlyByMouseDown = false;
                ParentControl.Invalidate();
            }

            // The right-click day is always stored at 08:00. A miss uses today's date.
            GetDateTimeByClick(e.X, e.Y, out hitDate);
            if (hitDate == DateTime.MinValue)
            {
                hitDate = DateTime.Now;
            }

            lastSelectedDateTimeByRightClick = new DateTime(hitDate.Year, hitDate.Month, hitDate.Day, 8, 0, 0);
        }
        else if (e.Button == MouseButtons.Left)
        {
            lastClickLocation = new Point(e.X, e.Y);
        }

        // During a move no new hit test is done; the move continues.
        if (Mode == UserMode.Moving)
        {
            return;
        }

        // Remember last datetime where user clicked
        getDateTimeByClickRelative(e.X, e.Y, out lastClickDateTime);

        // The event under the pointer, found with the same geometry as painting.
        EventItem ev = GetEventAtLocation(e.Location);

        // We clicked on the event
        if (ev is not null)
        {
            // Remember first local start (when event moves this remains untouched!)
            lastClickStartLocal = ev.StartLocal;

            // Clicking the event being edited saves the title and keeps it selected, without
            // reopening the editor.
            if (ParentControl.SelectedEventsContainsItem(ev) && Mode == UserMode.Editing)
            {
                SaveActual();
                Mode = UserMode.SelectedExisting;
                selectedExistingOnlyByMouseDown = true;
                ParentControl.Invalidate();

                return;
            }

            // Clicking another event commits an edit in progress. A new event is created from the
            // text box if a title was typed, and dropped otherwise.
            if (Mode == UserMode.Editing)
            {
                SaveActual();
            }
            else if (Mode == UserMode.InitialEditing)
            {
                if (!TextBox.IsPlaceholderActive)
                {
                    // CreateNewFromActual event
                    ParentControl.SelectedEvent = CreateNewFromActual();
                    RefreshEvents();
                    TextBox.Visible = false;
                    ParentControl.Invalidate();
                    ParentControl.Focus();
                }
                else
                {
                    TextBox.Visible = false;
                    ParentControl.Focus();
                }
            }

            // We clicked on new event so nothing is selected, select it
            if (!ParentControl.SelectedEventsContainsItem(ev))
            {
                // Shift adds the event to the selection. A plain click selects it alone and moves
                // the day selection to its start. The disjoint modifier is left to MouseUp, which
                // toggles selection.
                if (Control.ModifierKeys == Keys.Shift)
                {
                    ParentControl.AddSelectedEvent(ev);
                    ParentControl.Invalidate();
                }
                else if (Control.ModifierKeys.IsDisjointModifier() == false)
                {
                    ParentControl.SelectedEvent = ev;
                    ParentControl.SetSelectedDateInternal(ParentControl.SelectedEvent.StartLocal.Date,
                                                          ParentControl.SelectedEvent.StartLocal.Date.AddDays(1));
                    markSelectionDate = ParentControl.SelectedEvent.StartLocal.Date;
                }

                // Marks that this press only selected, so the release does not start in-place
                // editing.
                selectedExistingOnlyByMouseDown = true;
                Mode = UserMode.SelectedExisting;
                GetDateTimeByClick(e.X, e.Y, out hitDate);
            }
            // User clicked on the selected event
            else
            {
                // Just one you select, all other remain as they are
                if (Control.ModifierKeys.IsDisjointModifier() == false && e.Button == MouseButtons.Left)
                {
                    if (Control.ModifierKeys != Keys.Shift)
                    {
                        ParentControl.SelectedEvent = ev;
                    }
                    else
                    {
                        ParentControl.AddSelectedEvent(ev);
                        selectedExistingOnlyByMouseDown = true;
                    }
                }
            }

            // Start of the selected event before any move. The base class uses it when moving.
            if (ParentControl.SelectedEvent != null)
            {
                startTimeBeforeMove = ParentControl.SelectedEvent.StartLocal;
            }

            ParentControl.Invalidate();
        }
        else
        {
            DateTime dt;
            // Click is outside event
            if (GetDateTimeByClick(e.X, e.Y, out dt))
            {
                // A click on an empty cell also commits a pending title, just as a click on an
                // event does.
                if (Mode == UserMode.Editing)
                {
                    SaveActual();
                }
                else if (Mode == UserMode.InitialEditing)
                {
                    if (!TextBox.IsPlaceholderActive)
                    {
                        ParentControl.SelectedEvent = CreateNewFromActual();
                        RefreshEvents();
                        TextBox.Visible = false;
                        ParentControl.Invalidate();
                        ParentControl.Focus();
                    }
                    else
                    {
                        TextBox.Visible = false;
                        ParentControl.Focus();
                    }
                }

                if (e.Button == MouseButtons.Left)
                {
                    DateTime hitDateTime;
                    if (GetDateTimeByClick(e.X, e.Y, out hitDateTime))
                    {
                        // A left click on a cell starts ClickedInCorrectArea. MouseMove turns that
                        // into drag-creation.
                        Mode = UserMode.ClickedInCorrectArea;

                        // Shift extends the selection from the anchor through the clicked day.
                        // Clicking earlier than the anchor selects clicked day through anchor, and
                        // the anchor becomes the last selected day.
                        if (Control.ModifierKeys == Keys.Shift)
                        {
                            if (hitDateTime.Date < markSelectionDate.Date)
                            {
                                ParentControl.SetSelectedDate(hitDateTime.Date, markSelectionDate.Date.AddDays(1));
                                markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                            }
                            else
                            {
                                ParentControl.SetSelectedDate(markSelectionDate, hitDateTime.AddDays(1));
                            }
                        }
                        else
                        {
                            // A plain click starts a 15-minute creation range at the clicked time
                            // and selects that moment.
                            internalSelectedStartDate = hitDateTime;
                            internalSelectedEndDate = internalSelectedStartDate + new TimeSpan(0, 15, 0);
                            ParentControl.SelectedDate = hitDateTime;
                        }

                        if (ParentControl.SelectedEvent != null)
                        {
                            ParentControl.SelectedEvent = null;
                        }

                        ParentControl.Invalidate();
                    }
                    else
                    {
                        // Reached only if the second hit test on the same pixel fails, which ends
                        // the interaction.
                        Mode = UserMode.Browsing;
                    }
                }
                else if (Mode == UserMode.Editing || Mode == UserMode.InitialEditing)
                {
                    // A non-left click on an empty cell during editing just leaves editing.
                    Mode = UserMode.SelectedExisting;
                }
            }
        }
    }

    /// <summary>
    ///     Key pressed will create new event in the cell
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="KeyPressEventArgs" /> instance containing the event data.</param>
    public override void KeyPress(object sender, KeyPressEventArgs e)
    {
        // Typing a letter or digit on the selected days starts a new event. The typed character
        // becomes the title in the in-place editor. This needs a writable control and a new-event
        // folder that is not read-only; a missing folder counts as writable here.
        // CreateNewFromActual later turns the range into the real event.
        if (Char.IsLetterOrDigit(e.KeyChar) && !ParentControl.ReadOnly)
        {
            if (ParentControl.FolderNew?.IsReadOnly != true)
            {
                // Only from idle or cell-click states, so typing during editing or dragging events
                // goes elsewhere.
                if (Mode == UserMode.ClickedInCorrectArea ||
                    Mode == UserMode.Browsing ||
                    Mode == UserMode.DraggedInCorrectArea)
                {
                    ParentControl.BalloonManager.ForceHideBalloon();

                    // The end is stored one millisecond before the exclusive selection end, so the
                    // range stays on its last selected day.
                    internalSelectedStartDate = ParentControl.SelectedDateStart;
                    internalSelectedEndDate = ParentControl.SelectedDateEnd.AddMilliseconds(-1);
                    Mode = UserMode.InitialEditing;

                    string summary = e.KeyChar.ToString();
                    string description = String.Empty;
                    string classIana = String.Empty;

                    // A temporary composer in local time only drives text box placement and
                    // coloring. It is not saved.
                    IEvent newev = new EventComposer(null, null,
                                                     DateTime.UtcNow,
                                                     DateTime.SpecifyKind(ParentControl.SelectedDateStart,
                                                                          DateTimeKind.Unspecified),
                                                     TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateStart,
                                                                                      TimeZoneInfo.Local),
                                                     TimeZoneInfo.Local,
                                                     DateTime.SpecifyKind(ParentControl.SelectedDateEnd,
                                                                          DateTimeKind.Unspecified),
                                                     TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateEnd,
                                                                                      TimeZoneInfo.Local),
                                                     TimeZoneInfo.Local,
                                                     ScheduleStatus.Confirmed,
                                                     summary, String.Empty, description,
                                                     null, null, null, classIana, null,
                                                     new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
                                                     ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
                                                     default, DateTime.MinValue, DateTime.MinValue, TimeZoneInfo.Local, null);

                    locateAndFillTextbox(newev, true);


                    // The caret goes after the typed character, so typing continues naturally.
                    TextBox.SelectionStart = TextBox.Text.Length;
                    // The control is redrawn synchronously before the text box is shown over it.
                    ParentControl.Refresh(); //Force... this way it will work even in balloon form
                    ShowTextBox();

                    Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventCreatedByKeyboard");
                }
            }
        }
    }

    /// <summary>
    /// Saves a title being edited, or turns typed text into a new event. Text still showing only
    /// the placeholder is discarded.
    /// </summary>
    private void SaveOrCancelCurrentEvent()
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
                ParentControl.SelectedEvent = CreateNewFromActual();
                RefreshEvents();
                TextBox.Visible = false;
                Mode = UserMode.SelectedExisting;
            }
            else
            {
                TextBox.Visible = false;
                Mode = UserMode.Browsing;
            }

            ParentControl.Focus();
        }
    }

    /// <summary>
    /// Each Ctrl+wheel step removes one week from view, clamped to 3 to 6 weeks. Example: 5 weeks
    /// and 2 steps give 3; -4 steps give 9, capped at 6. The folder is re-queried only when more
    /// weeks became visible.
    /// </summary>
    private void ZoomInternal(int stepsToScroll)
    {
        int weeks = ParentControl.MonthViewWeeks - stepsToScroll;

        if (weeks > 6)
        {
            weeks = 6;
        }
        else if (weeks < 3)
        {
            weeks = 3;
        }

        int oldVisibleWeeks = ParentControl.MonthViewWeeks;
        ParentControl.MonthViewWeeks = weeks;
        ParentControl.ForceVisiblePortionUpdate();

        if (oldVisibleWeeks < weeks)
        {
            ParentControl.UpdateFolderQuery();
        }
    }

    /// <summary>
    /// Turns a scrollbar value into a top-row date and pixel offset. The integer part counts weeks
    /// from the window start, and the fraction becomes a negative offset of one row height.
    /// Example: 10.25 with 100 px rows gives start + 70 days and offset -25.
    /// </summary>
    protected (DateTime, double) ScrollBarValueToWorld(double doubleValue)
    {
        var integer = (int)Math.Floor(doubleValue);
        var start = scrollBarStartDate;
        var dateTime = start.AddDays(integer * 7);

        double remainder = doubleValue - integer;

        // Row height from the client height, matching monthRowHeight on the screen.
        double height = (InnerHeight - dayInWeekHeaderHeight) / (double)VisibleWeeks;
        double offset = -remainder * height;

        return (dateTime, offset);
    }

    /// <summary>
    /// Inverse of ScrollBarValueToWorld: whole weeks between window start and top row, plus the
    /// offset as a fraction of a row. Example: 70 days and offset -25 with 100 px rows gives 10.25.
    /// </summary>
    protected double ScrollBarValueFromWorld(DateTime first, double offset)
    {
        var start = scrollBarStartDate;
        double rawValue = Math.Floor(((first - start).TotalDays) / 7);

        double height = (InnerHeight - dayInWeekHeaderHeight) / (double)VisibleWeeks;
        var outerOffset = -offset / height;

        return rawValue + outerOffset;
    }

    /// <summary>
    /// Current position, from monthStartDate and touchScrollOffset.
    /// </summary>
    protected double ScrollBarValueFromWorld()
    {
        return ScrollBarValueFromWorld(monthStartDate, touchScrollOffset);
    }

    /// <summary>
    /// Ctrl+wheel zooms the week count. Any other wheel input goes to the scrollbar, which then
    /// raises Scroll.
    /// </summary>
    public override void MouseWheel(object sender, MouseEventArgs e)
    {
        if (Control.ModifierKeys == Keys.Control)
        {
            (zoomHandler ?? (zoomHandler = new ZoomHandler(delegate(int steps) { ZoomInternal(steps); }))).MouseWheel(
                                                                                                                     sender,
                                                                                                                     e);
        }
        else
        {
            ScrollBar.OnForwardedMouseWheel(e);
        }
    }

    /// <summary>
    /// Applies a scrollbar move. Editing is committed, the value is turned into a start and offset,
    /// and a hit at either end shifts the two-year window. Example: 5 weeks shifts it by 140 days.
    /// The scrollbar value is then recomputed for the same position, so the view does not jump.
    /// </summary>
    public override void Scroll(object sender, ScrollEventArgs e)
    {
        PreScroll(sender, e);

        var (value, offset) = ScrollBarValueToWorld(ScrollBar.DoubleValue);

        // The highest value at which a full page still fits: Maximum - LargeChange + 1.
        int bottomStop = ScrollBar.Maximum - ScrollBar.LargeChange + 1;

        bool isAtTop = e.Type == BackstopScrollEventType &&
                       (e.NewValue <= ScrollBar.Minimum ||
                        ScrollBar.DoubleValue < ScrollBar.Minimum);

        bool isAtBottom = e.Type == BackstopScrollEventType && (e.NewValue >= bottomStop ||
                                                                ScrollBar.DoubleValue > bottomStop);

        // Only the whole-pixel offset is compared, so sub-pixel moves do nothing unless they hit a
        // backstop.
        bool anythingChanged = value != monthStartDate ||
                               (int)offset != touchScrollOffset;

        if (anythingChanged || isAtTop || isAtBottom)
        {
            // The top week changing is what needs a range notification.
            bool needFolderQuery = value != monthStartDate;
            
            if (isAtTop)
            {
                this.scrollBarStartDate = this.scrollBarStartDate.AddDays(-VisibleWeeks * 7 * 4);

                ScrollBar.DoubleValue = ScrollBarValueFromWorld(value, offset);
            }
            else if (isAtBottom)
            {
                this.scrollBarStartDate = this.scrollBarStartDate.AddDays(VisibleWeeks * 7 * 4);

                ScrollBar.DoubleValue = ScrollBarValueFromWorld(value, offset);
            }

            monthStartDate = value;
            touchScrollOffset = (int)offset;

            // The folder is re-queried on every applied scroll, since the extra row can appear or
            // disappear even within the same week.
            ParentControl.UpdateFolderQuery();

            if (needFolderQuery)
            {
                ParentControl.VisibleRangeUpdated();
            }
        }
    }

    private void ScrollBar_LowerBackstop(object sender, ScrollEventArgs e)
    {
        
    }
    

    private void ScrollBar_UpperBackstop(object sender, ScrollEventArgs e)
    {
        Console.WriteLine("ScrollBar_UpperBackstop");
    }

    /// <summary>
    ///     Mouses the move - change of mouse cursor and resizing of events
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
    public override void MouseMove(object sender, MouseEventArgs e)
    {
        // MouseButtons.Left is down
        if (e.Button == MouseButtons.Left && !ParentControl.ReadOnly)
        {
            // Ommit if clicking on arrows buttons
            if (clickingOnArrowButton)
            {
                return;
            }

            // A left drag runs the Mode state machine: click, drag, create, resize or move. The
            // first move after a cell click becomes DraggedInCorrectArea, and the next becomes
            // Creating if the new-event folder is writable. Without buttons, hovering sets resize
            // cursors and shows detail balloons.
            if (Mode == UserMode.ClickedInCorrectArea)
            {
                Mode = UserMode.DraggedInCorrectArea;
            }
            else if (Mode == UserMode.DraggedInCorrectArea)
            {
                if (ParentControl.FolderNew != null && !ParentControl.FolderNew.IsReadOnly)
                {
                    Mode = UserMode.Creating;
                }
            }
            else if (Mode == UserMode.Creating)
            {
                DateTime hitDateTime;
                if (GetDateTimeByClick(e.X, e.Y, out hitDateTime))
                {
                    Mode = UserMode.Creating;
                    TextBox.Visible = false;

                    ParentControl.Focus();

                    // The selection covers whole days from the anchor to the pointer's day,
                    // whichever comes first.
                    if (hitDateTime != internalSelectedStartDate)
                    {
                        internalSelectedEndDate = hitDateTime;

                        if (internalSelectedStartDate < internalSelectedEndDate)
                        {
                            ParentControl.SetSelectedDate(internalSelectedStartDate.Date,
                                                          internalSelectedEndDate.Date.AddDays(1));
                        }
                        else
                        {
                            ParentControl.SetSelectedDate(internalSelectedEndDate.Date,
                                                          internalSelectedStartDate.Date.AddDays(1));
                        }
                    }
                }

                ParentControl.Invalidate();
            }
            else if (Mode == UserMode.SelectedExisting)
            {
                if (ParentControl.SelectedEvent != null)
                {
                    // A resize starts when the hover branch has already set a resize cursor.
                    // Otherwise, if dragging, the event moves.
                    if (ParentControl.Cursor == Cursors.SizeNS || ParentControl.Cursor == Cursors.SizeWE)
                    {
                        switch (resizeDirection)
                        {
                            case ResizeDirection.Up:
                                Mode = UserMode.ResizingUp;
                                break;
                            case ResizeDirection.Down:
                                Mode = UserMode.ResizingBottom;
                                break;
                        }

                        ParentControl.BalloonManager.HideBalloon();
                        ParentControl.SelectedEventsBeginUpdate();
                    }
                    else if (Dragging)
                    {
                        Mode = UserMode.Moving;
                    }
                }
                else if (Control.ModifierKeys.IsDisjointModifier())
                {
                    // With the disjoint modifier, dragging over unselected events adds them.
                    EventItem ev = GetEventAtLocation(e.Location);

                    // Select the event
                    if (ev != null && !ParentControl.SelectedEvents.Contains(ev))
                    {
                        ParentControl.AddSelectedEvent(ev);
                    }
                }
            }
            else if (Mode == UserMode.ResizingUp)
            {
                // Resizing the start. When the pointer's day changes, or the wheel moved, the
                // start shifts by whole days between the previous and current pointer days.
                // Example: start Mon 09:00, end Tue 10:00, two days right: the start passes the
                // end, so the edges swap to Tue 10:00 to Wed 09:00 and the drag continues on the
                // end edge.
                ParentControl.BeginUpdate();

                DateTime hitNewTime;
                GetDateTimeByClick(e.X, e.Y, out hitNewTime);

                DateTime hitOldTime = lastClickDateTime;

                // Any other resize action or time change
                if (hitNewTime.DayOfYear != hitOldTime.DayOfYear
                    && hitNewTime != DateTime.MinValue && hitOldTime != DateTime.MinValue || e.Delta != 0)
                {
                    int diffdays =
                        (new DateTime(hitNewTime.Year, hitNewTime.Month, hitNewTime.Day) -
                         new DateTime(hitOldTime.Year, hitOldTime.Month, hitOldTime.Day)).Days;

                    DateTime resizedstart = ParentControl.SelectedEvent.StartLocal + TimeSpan.FromDays(diffdays);
                    DateTime resizedend = ParentControl.SelectedEvent.EndLocal;

                    if (resizedstart < resizedend)
                    {
                        ParentControl.SetStartAndEndLocalForSelectedEvent(resizedstart, resizedend);
                    }
                    else
                    {
                        // All-day events keep day boundaries when swapped: the new start moves a
                        // day later and the new end a day earlier.
                        if (ParentControl.SelectedEvent.IsAllDay())
                        {
                            resizedend = new DateTime(resizedend.Year, resizedend.Month, resizedend.Day) -
                                         TimeSpan.FromDays(1);

                            resizedend = DateTime.SpecifyKind(resizedend, DateTimeKind.Local);

                            resizedstart = new DateTime(resizedstart.Year, resizedstart.Month, resizedstart.Day) +
                                           TimeSpan.FromDays(1);

                            resizedstart = DateTime.SpecifyKind(resizedstart, DateTimeKind.Local);
                        }

                        ParentControl.SetStartAndEndLocalForSelectedEvent(resizedend, resizedstart);
                        Mode = UserMode.ResizingBottom;
                        resizeDirection = ResizeDirection.Down;
                    }

                    EventsChanged();

                    // The next move measures from the day just applied.
                    lastClickDateTime = hitNewTime;
                }

                ParentControl.EndUpdate();
            }
            else if (Mode == UserMode.ResizingBottom)
            {
                // Mirror of the start resize for the end edge. Crossing the start swaps edges and
                // continues as a start resize.
                ParentControl.BeginUpdate();

                DateTime hitNewTime;
                GetDateTimeByClick(e.X, e.Y, out hitNewTime);

                DateTime hitOldTime = lastClickDateTime;

                // Any other resize action or time change
                if (hitNewTime.DayOfYear != hitOldTime.DayOfYear
                    && hitNewTime != DateTime.MinValue && hitOldTime != DateTime.MinValue || e.Delta != 0)
                {
                    int diffdays =
                        (new DateTime(hitNewTime.Year, hitNewTime.Month, hitNewTime.Day) -
                         new DateTime(hitOldTime.Year, hitOldTime.Month, hitOldTime.Day)).Days;

                    DateTime resizedstart = ParentControl.SelectedEvent.StartLocal;
                    DateTime resizedend = ParentControl.SelectedEvent.EndLocal + TimeSpan.FromDays(diffdays);

                    if (resizedstart < resizedend)
                    {
                        ParentControl.SetStartAndEndLocalForSelectedEvent(resizedstart, resizedend);
                    }
                    else
                    {
                        if (ParentControl.SelectedEvent.IsAllDay())
                        {
                            resizedend = new DateTime(resizedend.Year, resizedend.Month, resizedend.Day) -
                                         TimeSpan.FromDays(1);

                            resizedend = DateTime.SpecifyKind(resizedend, DateTimeKind.Local);

                            resizedstart = new DateTime(resizedstart.Year, resizedstart.Month, resizedstart.Day) +
                                           TimeSpan.FromDays(1);

                            resizedstart = DateTime.SpecifyKind(resizedstart, DateTimeKind.Local);
                        }

                        ParentControl.SetStartAndEndLocalForSelectedEvent(resizedend, resizedstart);
                        Mode = UserMode.ResizingUp;
                        resizeDirection = ResizeDirection.Up;
                    }

                    EventsChanged();

                    lastClickDateTime = hitNewTime;
                }

                ParentControl.EndUpdate();
            }
            else if (Mode == UserMode.Moving)
            {
                // Moving. Leaving the control, or on macOS having no native drag in progress,
                // hands over to drag and drop. Otherwise the selection moves so the first event
                // keeps its day offset from the pointer. Example: clicked two days into an event
                // starting the 10th, pointer now on the 15th: 15 - 12 moves it 3 days to the 13th.
                if (System.OperatingSystem.IsMacOS()
                        ? !ParentControl.IsMacDnDInProgress
                        : !ParentControl.ClientRectangle.Contains(e.Location))
                {
                    SwitchFromMovingToDrag();
                }
                else
                {
                    EventItem ev = ParentControl.SelectedEvents.FirstOrDefault();

                    if (ev != null && GetDateTimeByClick(e.X, e.Y, out var dt))
                    {
                        MoveEventsBy(ParentControl.SelectedEvents.ToArray(), dt.Date - (ev.StartLocal.Date - (lastClickStartLocal.Date - lastClickDateTime.Date)));
                    }
                }
            }
        }
        else if (e.Button == MouseButtons.None)
        {
            // Hover with no button: near a bar's start or end the cursor turns into a resize
            // cursor, and a detail balloon is anchored to the hovered bar.
            EventItem ev = GetEventAtLocation(e.Location);

            if (ev != null)
            {
                var time1 =
                    new DateTime(ev.StartLocal.Year, ev.StartLocal.Month, ev.StartLocal.Day);

                // Row and slot of the event's start day. Outside the view the slot defaults to 0.
                int weekindex1 = getWeekNrFromDate(time1);

                int eventOrder1 = 0;

                if (weekindex1 != -1)
                {
                    eventOrder1 = GetEventOrder(ev, weekindex1);
                }

                int x1 = getXByDateTime(time1);
                int y1 = getYByDateTime(time1) + eventOrder1 * (eventHeight + 1);

                DateTime time2;

                // An end exactly at midnight belongs to the previous day, so the right edge is
                // found there.
                if (ev.EndLocal.Hour == 0 && ev.EndLocal.Minute == 0 && ev.EndLocal.Second == 0)
                {
                    DateTime end = ev.EndLocal - new TimeSpan(0, 0, 0, 0, 1);

                    time2 = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
                }
                else
                {
                    time2 = new DateTime(ev.EndLocal.Year, ev.EndLocal.Month, ev.EndLocal.Day, 23, 59, 59);
                }

                int weekindex2 = getWeekNrFromDate(time2);

                int eventOrder2 = 0;

                if (weekindex2 != -1)
                {
                    eventOrder2 = eventOrders[ev][weekindex2];
                }

                int x2 = getXByDateTime(time2);
                int y2 = getYByDateTime(time2) + eventOrder2 * (eventHeight + 1);

                // Within 5 pixels of the start day's left edge, on the bar, resizes the start.
                // Near the end day's right edge resizes the end. Read-only folders never get
                // resize cursors.
                if (weekindex1 != -1 && e.X <= x1 + 5 && e.Y >= y1 && e.Y <= y1 + eventHeight && !ev.Folder.IsReadOnly)
                {
                    ParentControl.Cursor = Cursors.SizeWE;
                    resizeDirection = ResizeDirection.Up;
                }
                else if (weekindex2 != -1 && e.X >= x2 - 5 && e.Y >= y2 && e.Y <= y2 + eventHeight && !ev.Folder.IsReadOnly)
                {
                    ParentControl.Cursor = Cursors.SizeWE;
                    resizeDirection = ResizeDirection.Down;
                }
                else
                {
                    ParentControl.Cursor = CommonUIUtils.HandCursor;
                }

                // Display ballon with event information

                DateTime hitTime;
                // The balloon is anchored to the bar's rectangle in the hovered row, rebuilt here
                // from the slot and the covered columns.
                if (GetDateTimeByClick(e.X, e.Y, out hitTime))
                {
                    int currentWeek = getWeekNrFromDate(hitTime);

                    int eventOrder = 0;

                    try
                    {
                        eventOrder = eventOrders[ev][currentWeek];
                    }
                    catch (KeyNotFoundException exception)
                    {
                        // A missing slot is reported once in the background, and the hover stops.
                        if (!notFoundErrorEcountered)
                        {
                            ThreadPool.QueueUserWorkItem(a => Program.ErrorReporterFactory.Create()
                                                                      .ReportException(exception,
                                                                                       ReporterMode.Write));

                            notFoundErrorEcountered = true;
                        }

                        return;
                    }

                    var rectangle = new Rectangle();

                    // A single-day bar runs from 3 pixels into its start column to its end day's
                    // right edge, minus the right gap. An end at midnight stops at that day's left
                    // edge.
                    if (!ev.IsMultiday())
                    {
                        rectangle.X = (int)getColumnX(getWeekColumn(ev.StartLocal)) + 3;

                        if (ev.EndLocal > ev.StartLocal && ev.EndLocal.TimeOfDay.TotalMinutes == 0)
                        {
                            rectangle.Width = getXByDateTime(ev.EndLocal.Date) - rectangle.X;
                        }
                        else
                        {
                            rectangle.Width =
                                getXByDateTime(new DateTime(ev.EndLocal.Year, ev.EndLocal.Month, ev.EndLocal.Day, 23, 59,
                                                            59)) - rectangle.X;
                        }

                        rectangle.Width -= freeEventSpaceOnTheRight;
                    }
                    else
                    {
                        DateTime end = ev.EndLocal;

                        // Multi-day events ending exactly at midnight are treated as ending an
                        // hour earlier, so the end falls in the previous day.
                        if ((int)end.TimeOfDay.TotalMinutes == 0)
                        {
                            end = end.Subtract(new TimeSpan(1, 0, 0));
                        }

                        int startWeek = getWeekNrFromDate(ev.StartLocal);
                        int endWeek = getWeekNrFromDate(end);

                        // In the event's first row the bar starts at its start day. In its last
                        // row it starts at the left edge. A middle row spans the whole row. Only
                        // rows where the bar ends lose the right gap.
                        if (startWeek == currentWeek)
                        {
                            rectangle.X = getXByDateTime(new DateTime(ev.StartLocal.Year, ev.StartLocal.Month,
                                                                      ev.StartLocal.Day, 0, 0, 0)) + 3;

                            if (endWeek != startWeek)
                            {
                                rectangle.Width = (int)getColumnX(VisibleDaysInWeek) - rectangle.X;
                            }
                            else
                            {
                                rectangle.Width = getXByDateTime(new DateTime(end.Year, end.Month,
                                                                              end.Day, 23, 59, 59)) - rectangle.X;

                                rectangle.Width -= freeEventSpaceOnTheRight;
                            }
                        }
                        else if (endWeek == currentWeek)
                        {
                            rectangle.X = LEFTMARGIN;

                            rectangle.Width = getXByDateTime(new DateTime(end.Year, end.Month,
                                                                          end.Day, 23, 59, 59)) - rectangle.X;

                            rectangle.Width -= freeEventSpaceOnTheRight;
                        }
                        else
                        {
                            rectangle.X = LEFTMARGIN;
                            rectangle.Width = (int)getColumnX(VisibleDaysInWeek) - rectangle.X;
                        }
                    }

                    rectangle.Y = getYByDateTime(hitTime) + eventOrder * (eventHeight + 1);

                    rectangle.Height = eventHeight;

                    // The balloon anchor is clipped to the control's bottom.
                    var s = new Size(rectangle.Width, Math.Min(rectangle.Height, ParentControl.Bottom - rectangle.Top));

                    ParentControl.BalloonManager.ShowBalloon<ControlBalloonScheduleDetail>(ev,
                                                                                           ParentControl,
                                                                                           new Rectangle(rectangle.Location,
                                                                                                s),
                                                                                           BalloonAlignment.Right);
                }
            }
            else
            {
                ParentControl.Cursor = Cursors.Default;
                // Over empty space the cursor resets. A registered weather icon under the pointer
                // shows the forecast balloon, and any other spot hides the balloon after a
                // timeout.
                if (GetDateTimeByClick(e.X, e.Y, out var dt))
                {
                    var kp = new DateOnly(dt.Year, dt.Month, dt.Day);
                    if (weatherIconRegions.ContainsKey(kp) && ParentControl.IsWeatherEnabled)
                    {
                        if (weatherIconRegions[kp].Contains(e.Location))
                        {
                            Point p = ParentControl.PointToScreen(weatherIconRegions[kp].Location);

                            ParentControl.BalloonManager
                                         .ShowBalloon<ControlBalloonWeatherDetail>(ParentControl.DayForecasts[kp],
                                                                                   ParentControl,
                                                                                   new Rectangle(weatherIconRegions[kp].Location,
                                                                                        new Size(weatherIconRegions[kp].Width + 10,
                                                                                                 weatherIconRegions[kp].Height)),
                                                                                   BalloonAlignment.Left);
                            return;
                        }
                    }
                }

                ParentControl.BalloonManager.HideBalloonWithTimeout();
            }
        }

        // Every move is forwarded to the buttons of the full rows. Hovering one with text shows
        // its text as a tooltip with a hand cursor.
        bool showTooltip = false;
        for (int i = 0; i < VisibleWeeks * VisibleDaysInWeek; i++)
        {
            buttonsDetail[i].MouseMove(sender, e);

            var absrec = new Rectangle(buttonsDetail[i].Location, buttonsDetail[i].Size);
            if (absrec.Contains(e.Location))
            {
                string tltip = buttonsDetail[i].Text;

                if (!string.IsNullOrEmpty(tltip))
                {
                    showTooltip = true;
                    ParentControl.Cursor = CommonUIUtils.HandCursor;
                    toolTipHelper.Show(tltip, e.X + 10, e.Y + 20);
                }
            }
        }

        if (!showTooltip)
        {
            toolTipHelper.Hide();
        }
    }

    /// <summary>
    /// Starts moving when an event in a writable folder is dragged, unless a resize cursor shows.
    /// With the copy modifier the event is added to the selection and the selection is cloned
    /// before moving begins.
    /// </summary>
    public override void MouseDrag(object sender, MouseEventArgs e)
    {
        if (ParentControl.Cursor == Cursors.SizeNS || ParentControl.Cursor == Cursors.SizeWE)
        {
            return;
        }

        EventItem ev = GetEventAtLocation(e.Location);
        if (ev != null && !ev.Folder.IsReadOnly)
        {
            ParentControl.BalloonManager.HideBalloon();

            if (Control.ModifierKeys.IsDragDropCopyModifier())
            {
                ParentControl.AddSelectedEvent(ev);

                CloneSelectedEvents();
            }

            Dragging = true;
            Mode = UserMode.Moving;
            ParentControl.SelectedEventsBeginUpdate();
        }
    }

    /// <summary>
    /// Hides the button tooltip when the pointer leaves the control.
    /// </summary>
    public override void MouseLeave(object sender, EventArgs e)
    {
        toolTipHelper.Hide();
    }

    public override void OnDragDropFinished(object data, DragDropEffects result)
    {
    }

    /// <summary>
    /// Finds the caret index for a click on the selected event's title. The text box is placed over
    /// the bar first. For timed events the start time's width is subtracted, since the text box
    /// covers only the title. A click more than two margins past the last character returns false;
    /// a click near the end puts the caret after the text.
    /// </summary>
    private bool getSelectedCharByClick(int x, int y, out int newindex)
    {
        if (ParentControl.SelectedEvent == null)
        {
            newindex = -1;
            return false;
        }

        // The text box must sit over the bar, or GetCharIndexFromPosition would map against a
        // stale position.
        locateAndFillTextbox(ParentControl.SelectedEvent, false);

        int realX;
        int xoffset = 0;

        if (ParentControl.SelectedEvent != null && !ParentControl.SelectedEvent.IsAllDay())
        {
            EventItem ev = ParentControl.SelectedEvent;

            getXByDateTime(new DateTime(ParentControl.SelectedEvent.EndLocal.Year,
                                        ParentControl.SelectedEvent.EndLocal.Month,
                                        ParentControl.SelectedEvent.EndLocal.Day, 23, 59, 59));

            getXByDateTime(new DateTime(ParentControl.SelectedEvent.StartLocal.Year,
                                        ParentControl.SelectedEvent.StartLocal.Month,
                                        ParentControl.SelectedEvent.StartLocal.Day));

            if (ev != null && !ev.IsAllDay())
            {
                var s = string.Format("{0} ", ev.StartLocal.DateTimeToShorterTime());


                int timesizewidth = TextRenderer.MeasureText(s, fontHours, new Size(int.MaxValue, int.MaxValue),
                                                             TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
                xoffset += timesizewidth;
            }
        }

        // Clicks left of the text are clamped to the first character.
        realX = x - TextBox.Location.X - xoffset;

        if (realX < 0)
        {
            realX = 0;
        }

        newindex = TextBox.GetCharIndexFromPosition(new Point(realX, y - TextBox.Location.Y));

        bool returnvalue = true;
        // GetCharIndexFromPosition answers the last character for any point past the text, so the
        // real distance is checked here.
        if (newindex == TextBox.Text.Length - 1)
        {
            var point = TextBox.GetPositionFromCharIndex(newindex);

            if (x > TextBox.Location.X + xoffset + point.X + eventRightLeftMargin * 2)
            {
                returnvalue = false;
            }
            else if (x > TextBox.Location.X + xoffset + point.X)
            {
                newindex = TextBox.Text.Length;
            }
            else
            {
                newindex = TextBox.Text.Length;
            }
        }

        return returnvalue;
    }

    /// <summary>
    ///     Text box is shown if you clicked at the end of the event
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
    public override void MouseUp(object sender, MouseEventArgs e)
    {
        // Every button sees the release first, so a press that started on one finishes there.
        for (int i = 0; i < 7 * VisibleWeeks; i++)
        {
            buttonsDetail[i].MouseUp(sender, e);
        }

        // Only left releases end the drag states below.
        if (e.Button == MouseButtons.Left)
        {
            if (clickingOnArrowButton)
            {
                clickingOnArrowButton = false;
                return;
            }

            // The end of a drag-create: the range becomes a pending event spanning whole days,
            // ending at the midnight after the last day, and the editor opens with the enter-title
            // prompt.
            if (Mode == UserMode.Creating)
            {
                ParentControl.BalloonManager.ForceHideBalloon();
                Mode = UserMode.InitialEditing;
                DateTime start;
                DateTime end;

                if (internalSelectedStartDate <= internalSelectedEndDate)
                {
                    start = internalSelectedStartDate;
                    end = internalSelectedEndDate;
                }
                else
                {
                    start = internalSelectedEndDate;
                    end = internalSelectedStartDate;
                }

                // The NewEvent summary makes locateAndFillTextbox show the enter-title placeholder
                // instead of real text.
                IEvent newev = new EventComposer(null, null, DateTime.UtcNow, DateTime.SpecifyKind(start.Date, DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(start.Date, TimeZoneInfo.Local), TimeZoneInfo.Local, DateTime.SpecifyKind(end.Date.AddDays(1), DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(end.Date.AddDays(1), TimeZoneInfo.Local), TimeZoneInfo.Local, ScheduleStatus.Confirmed, controlCalendar_base.NewEvent, string.Empty, string.Empty, null, null, null, string.Empty, null, new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque, ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1), default, DateTime.MinValue, DateTime.MinValue, TimeZoneInfo.Local, null);

                locateAndFillTextbox(newev, true);
                ShowTextBox();
                ParentControl.Invalidate();
                Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventCreatedByMouse");
            }
            else if (Mode == UserMode.ResizingUp || Mode == UserMode.ResizingBottom)
            {
                // A resize that ended at zero length gets 15 minutes before the update is
                // committed.
                if (ParentControl.SelectedEvent.StartLocal == ParentControl.SelectedEvent.EndLocal)
                {
                    ParentControl.SetLocalEndForSelectedEvent(ParentControl.SelectedEvent.StartLocal +
                                                              new TimeSpan(0, 15, 0));
                }

                Mode = UserMode.SelectedExisting;
                ParentControl.SelectedEventsEndUpdate();
                Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventResizedByMouse");
            }
            else if (Mode == UserMode.SelectedExisting)
            {
                // With the disjoint modifier a release toggles the event under the pointer in the
                // selection.
                if (Control.ModifierKeys.IsDisjointModifier() == true)
                {
                    EventItem ev = GetEventAtLocation(e.Location);
                    if (ev != null)
                    {
                        if (ParentControl.SelectedEventsContainsItem(ev))
                        {
                            ParentControl.RemoveSelectedEvent(ev);
                            ParentControl.Invalidate();
                        }
                        else
                        {
                            ParentControl.AddSelectedEvent(ev);
                        }
                    }
                }
                else
                {
                    // A release on an already selected event, not right after selecting it and not
                    // after a double click, opens the in-place editor at the clicked character.
                    // This requires a writable folder and the user as owner.
                    if (!selectedExistingOnlyByMouseDown)
                    {
                        if (!handlingDoubleClick)
                        {
                            int charPosition;
                            if (getSelectedCharByClick(e.X, e.Y, out charPosition))
                            {
                                if (!ParentControl.SelectedEvent.Folder.IsReadOnly &&
                                    ParentControl.SelectedEvent.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Owner)
                                {
                                    ParentControl.BalloonManager.ForceHideBalloon();
                                    Mode = UserMode.Editing;
                                    ParentControl.SetSelectedDateInternal(ParentControl.SelectedEvent.StartLocal.Date,
                                                                          ParentControl.SelectedEvent.StartLocal.Date
                                                                              .AddDays(1));

                                    markSelectionDate = ParentControl.SelectedEvent.StartLocal.Date;

                                    TextBox.SelectionStart = charPosition;
                                    TextBox.SelectionLength = 0;
                                    ShowTextBox();

                                    ParentControl.Invalidate();

                                    Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventEditedByMouse");
                                }
                            }
                        }
                    }
                }

                // Both one-click flags are cleared on every release in this mode.
                selectedExistingOnlyByMouseDown = false;
                handlingDoubleClick = false;
            }
            else if (Mode == UserMode.Moving)
            {
                // A finished move is committed. A failed save shows a warning, and the view stays
                // in selection mode.
                Dragging = false;
                Mode = UserMode.SelectedExisting;
                try
                {
                    ParentControl.SelectedEventsEndUpdate();
                }
                catch (OperationException ex)
                {
                    MessageBox.Show(ParentControl, ex.Message, LocalRes.ItemSavingFailed, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

                Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventMovedByMouse");
            }
        }
    }

    /// <summary>
    ///     Only shows context menu
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="p">The p.</param>
    public override void ContextMenu(object sender, Point p)
    {
        // A mouse-opened menu (any point but -1,-1) uses client coordinates and appears only below
        // the weekday strip, with the event under the point. A keyboard-opened menu uses the
        // selected day, or the selected event offset 30 pixels from its start.
        if (p != new Point(-1, -1))
        {
            Point point = ParentControl.PointToClient(p);

            if (point.Y > dayInWeekHeaderHeight)
            {
                ParentControl.ShowContextMenu(GetEventAtLocation(point), point);
            }
        }
        else
        {
            if (ParentControl.SelectedEvent == null)
            {
                lastSelectedDateTimeByRightClick = ParentControl.SelectedDateStart;

                ParentControl.ShowContextMenu(null);
            }
            else
            {
                int x = getXByDateTime(ParentControl.SelectedEvent.StartLocal);
                int y = getYByDateTime(ParentControl.SelectedEvent.StartLocal);

                // If the event's start is not in view, the menu opens without a position and the
                // selected day is recorded as the right-click day.
                if (x > -1 && y > -1)
                {
                    ParentControl.ShowContextMenu(ParentControl.SelectedEvent, new Point(x + 30, y + 30));
                }
                else
                {
                    lastSelectedDateTimeByRightClick = ParentControl.SelectedDateStart;

                    ParentControl.ShowContextMenu(ParentControl.SelectedEvent);
                }
            }
        }
    }

    /// <summary>
    /// Arrow keys move the selected day by one day left or right, or by one row up or down. Shift
    /// extends or shrinks the selection around the anchor. PageUp and PageDown move by the visible
    /// weeks, Home goes to now, and Enter edits or starts a new event.
    /// </summary>
    public override void KeyDown(object sender, KeyEventArgs e)
    {
        ParentControl.BalloonManager.HideBalloon();

        if (e.KeyCode == Keys.Left)
        {
            // Shift+Left grows the selection leftward when it starts at the anchor. Otherwise it
            // shrinks from the right, and the anchor follows the new last day.
            if (Control.ModifierKeys == Keys.Shift)
            {
                if (ParentControl.SelectedDateStart == markSelectionDate)
                {
                    ParentControl.SelectedDateStart -= new TimeSpan(1, 0, 0, 0);
                }
                else
                {
                    ParentControl.SelectedDateEnd -= new TimeSpan(1, 0, 0, 0);
                    markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                }
            }
            else
            {
                // A plain Left selects the single day before the anchor.
                ParentControl.SetSelectedDate(markSelectionDate.AddDays(-1), markSelectionDate);
            }

            ParentControl.SelectedEvent = null;
            Mode = UserMode.Browsing;
            return;
        }

        if (e.KeyCode == Keys.Right)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Shift+Right mirrors Shift+Left: it grows on the right when the anchor is the
                // last day, and otherwise shrinks from the left.
                if (ParentControl.SelectedDateEnd.AddDays(-1) == markSelectionDate)
                {
                    ParentControl.SelectedDateEnd += new TimeSpan(1, 0, 0, 0);
                    markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                }
                else
                {
                    ParentControl.SelectedDateStart += new TimeSpan(1, 0, 0, 0);
                }
            }
            else
            {
                ParentControl.SetSelectedDate(markSelectionDate.AddDays(1), markSelectionDate.AddDays(2));
            }

            ParentControl.SelectedEvent = null;
            Mode = UserMode.Browsing;
            return;
        }

        if (e.KeyCode == Keys.Up)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Shift+Up extends up one row from an anchor at the start. If the selection
                // already starts a row or more above, it pulls the end up one row instead.
                // Otherwise it selects from one row above the anchor to the current start.
                if (ParentControl.SelectedDateStart == markSelectionDate)
                {
                    ParentControl.SelectedDateStart = markSelectionDate - new TimeSpan(VisibleDaysInWeek, 0, 0, 0);
                }
                else if (ParentControl.SelectedDateStart <= markSelectionDate - new TimeSpan(VisibleDaysInWeek, 0, 0, 0))
                {
                    ParentControl.SelectedDateEnd = markSelectionDate - new TimeSpan(VisibleDaysInWeek - 1, 0, 0, 0);
                    markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                }
                else
                {
                    ParentControl.SetSelectedDate(markSelectionDate - new TimeSpan(VisibleDaysInWeek, 0, 0, 0),
                                                  ParentControl.SelectedDateStart.AddDays(1));
                }

                // If the anchor moved above the top row, the grid scrolls to show it.
                if (markSelectionDate < MonthStartDate)
                {
                    UpdateMonthStartDate(true, false);
                    ParentControl.Invalidate();
                }
            }
            else
            {
                // Without Shift, Up and Down select the single day one row away from the anchor.
                ParentControl.SetSelectedDate(markSelectionDate.AddDays(-VisibleDaysInWeek),
                                              markSelectionDate.AddDays(-VisibleDaysInWeek + 1));
            }

            ParentControl.SelectedEvent = null;
            Mode = UserMode.Browsing;
            return;
        }

        if (e.KeyCode == Keys.Down)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Shift+Down mirrors Shift+Up, and the grid scrolls when the anchor passes
                // MonthEndDate.
                if (ParentControl.SelectedDateEnd.AddDays(-1) == markSelectionDate)
                {
                    ParentControl.SelectedDateEnd = markSelectionDate + new TimeSpan(VisibleDaysInWeek + 1, 0, 0, 0);
                    markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                }
                else if (ParentControl.SelectedDateEnd <= markSelectionDate + new TimeSpan(VisibleDaysInWeek, 0, 0, 0))
                {
                    ParentControl.SetSelectedDate(ParentControl.SelectedDateEnd.AddDays(-1),
                                                  markSelectionDate + new TimeSpan(VisibleDaysInWeek + 1, 0, 0, 0));
                    markSelectionDate = ParentControl.SelectedDateEnd.AddDays(-1);
                }
                else
                {
                    ParentControl.SelectedDateStart = markSelectionDate + new TimeSpan(VisibleDaysInWeek, 0, 0, 0);
                }

                if (markSelectionDate > MonthEndDate)
                {
                    UpdateMonthStartDate(true, false);
                    ParentControl.Invalidate();
                }
            }
            else
            {
                ParentControl.SetSelectedDate(markSelectionDate.AddDays(VisibleDaysInWeek),
                                              markSelectionDate.AddDays(VisibleDaysInWeek + 1));
            }

            ParentControl.SelectedEvent = null;
            Mode = UserMode.Browsing;
            return;
        }

        if (e.KeyCode == Keys.PageUp)
        {
            // Paging moves the selection by the visible weeks, e.g. 35 days with 5 weeks.
            ParentControl.DecreaseSelectedDateBy(new TimeSpan(7 * VisibleWeeks, 0, 0, 0));
            return;
        }

        if (e.KeyCode == Keys.PageDown)
        {
            ParentControl.IncreaseSelectedDateBy(new TimeSpan(7 * VisibleWeeks, 0, 0, 0));
            return;
        }

        if (e.KeyCode == Keys.Home)
        {
            ParentControl.SelectedDate = DateTime.Now;
            return;
        }
        
        // Enter opens the edit dialog for a single selected event. On idle selected days it starts
        // an in-place new event with the prompt title.
        if (e.KeyCode == Keys.Enter && !ParentControl.ReadOnly)
        {
            if (Mode == UserMode.SelectedExisting && ParentControl.SelectedEvents.Count == 1)
            {
                Schedule.CommonOperations.ShowEditScheduleObjectDialog(ParentControl.SelectedEvent);
            }
            else if (ParentControl.FolderNew != null && !ParentControl.FolderNew.IsReadOnly &&
                         Mode == UserMode.Browsing)
            {
                ParentControl.BalloonManager.ForceHideBalloon();

                // As with typing, the stored end is one millisecond before the exclusive selection
                // end.
                internalSelectedStartDate = ParentControl.SelectedDateStart;
                internalSelectedEndDate = ParentControl.SelectedDateEnd.AddMilliseconds(-1);

                Mode = UserMode.InitialEditing;

                string description = String.Empty;
                string classIana = String.Empty;

                // New event to be initialized
                IEvent newev = new EventComposer(null, null,
                                                 DateTime.UtcNow,
                                                 DateTime.SpecifyKind(ParentControl.SelectedDateStart,
                                                                      DateTimeKind.Unspecified),
                                                 TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateStart,
                                                                                  TimeZoneInfo.Local),
                                                 TimeZoneInfo.Local,
                                                 DateTime.SpecifyKind(ParentControl.SelectedDateEnd,
                                                                      DateTimeKind.Unspecified),
                                                 TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateEnd,
                                                                                  TimeZoneInfo.Local),
                                                 TimeZoneInfo.Local,
                                                 ScheduleStatus.Confirmed,
                                                 controlCalendar_base.NewEvent, String.Empty, description,
                                                 null, null, null, classIana, null,
                                                 new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
                                                 ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
                                                 default, DateTime.MinValue, DateTime.MinValue, TimeZoneInfo.Local, null);

                locateAndFillTextbox(newev, true);

                ShowTextBox();
                ParentControl.Invalidate();
            }
        }
    }

    /// <summary>
    /// Escape drops editing and the selection. Enter without Shift saves the edited title, or
    /// creates the event from the text box.
    /// </summary>
    public override void TextBoxKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            ParentControl.BalloonManager.HideBalloon();
            Mode = UserMode.Browsing;
            TextBox.Visible = false;
            ParentControl.SelectedEvent = null;
            ParentControl.Invalidate();
            ParentControl.Focus();
        }
        else if (e.KeyCode == Keys.Enter && !e.Shift)
        {
            if (Mode == UserMode.Editing)
            {
                SaveActual();
                Mode = UserMode.SelectedExisting;
                ParentControl.Invalidate();
                ParentControl.Focus();
            }
            else if (Mode == UserMode.InitialEditing)
            {
                Mode = UserMode.SelectedExisting;
                ParentControl.SelectedEvent = CreateNewFromActual();
                TextBox.Visible = false;
                RefreshEvents();
                ParentControl.Invalidate();
                ParentControl.Focus();
            }
        }
    }

    /// <summary>
    /// Double-clicking an event opens its edit dialog and sets handlingDoubleClick, so the release
    /// skips in-place editing. On an empty day after a cell click, the new-event form opens at the
    /// configured workday start, e.g. "8:30" gives 08:30.
    /// </summary>
    public override void MouseDoubleClick(object sender, MouseEventArgs e)
    {
        if (ParentControl.ReadOnly)
        {
            return;
        }

        if (ParentControl.SelectedEvent != null)
        {
            if (Mode == UserMode.Editing)
            {
                SaveActual();
                Mode = UserMode.SelectedExisting;
                ParentControl.Invalidate();
            }

            // Any update in progress is committed before the dialog opens.
            ParentControl.SelectedEventsEndUpdate();
            Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventOpenedByDoubleclick");
            Schedule.CommonOperations.ShowEditScheduleObjectDialog(ParentControl.SelectedEvent);
            handlingDoubleClick = true;
            ParentControl.Invalidate();
        }
        else
        {
            if (ParentControl.FolderNew != null && internalSelectedStartDate != DateTime.MinValue)
            {
                // Remember starting hour from settings
                DateTime dt =
                    DateTime.ParseExact(Program.Settings.WorkDayStart, "H:mm", DateTimeFormatInfo.InvariantInfo);
                Program.Telemetry?.AddTimedEntry("UI.Calendar.MonthCalendarView EventCreatedByDoubleclick");
                formEvent.ShowEventForm(ParentControl.FolderNew,
                                        new DateTime(internalSelectedStartDate.Year,
                                                     internalSelectedStartDate.Month,
                                                     internalSelectedStartDate.Day, dt.Hour, dt.Minute, 0), false);
            }
        }
    }

    #endregion

    /// <summary>
    /// Runs before a scroll is applied: the balloon hides and editing is committed, or abandoned if
    /// only the placeholder shows.
    /// </summary>
    public virtual void PreScroll(object sender, ScrollEventArgs e)
    {
        ParentControl.BalloonManager.HideBalloon();
        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.InitialEditing)
        {
            if (!TextBox.IsPlaceholderActive)
            {
                ParentControl.SelectedEvent = CreateNewFromActual();
                RefreshEvents();
                TextBox.Visible = false;
                Mode = UserMode.SelectedExisting;
                ParentControl.Focus();
            }
            else
            {
                TextBox.Visible = false;
                Mode = UserMode.Browsing;
                ParentControl.Focus();
            }
        }
    }

    /// <summary>
    /// First activation shows the anchor's whole month without changing the week count. Later
    /// activations scroll only to keep the selection visible. Then the folder is queried and
    /// scrollbar range and position are set, with layout suspended meanwhile.
    /// </summary>
    protected override void ViewActivate(bool refreshvisibledays)
    {
        ScrollBar.SuspendLayout();

        if (firstActivation)
        {
            firstActivation = false;
            UpdateMonthStartDateAsFullMonth(false, false);
        }
        else
        {
            UpdateMonthStartDate(false, false);
        }

        ParentControl.UpdateFolderQuery(this, true, true);

        RefreshScrollbarProperties();
        refreshScrollbarPosition();

        ScrollBar.ResumeLayout();

        // A kept selection returns to SelectedExisting mode.
        if (ParentControl.SelectedEvent != null)
        {
            Mode = UserMode.SelectedExisting;
        }
    }

    /// <summary>
    /// Leaving the view commits or discards editing, then resets the buttons of the full rows so
    /// none keeps a hover or pressed state.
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
                ParentControl.SelectedEvent = CreateNewFromActual();
                Mode = UserMode.SelectedExisting;
                TextBox.Visible = false;
            }
            else
            {
                TextBox.Visible = false;
                Mode = UserMode.Browsing;
            }
        }

        for (int i = 0; i < 7 * VisibleWeeks; i++)
        {
            // buttonsDetail array could be set to null when WeekView is set 
            if (buttonsDetail != null && buttonsDetail.Length > i)
            {
                buttonsDetail[i].Reset();
            }
        }
    }

    /// <summary>
    /// Before the selected event is removed, editing, moving and resizing are ended so nothing
    /// refers to it.
    /// </summary>
    public override void RemovingSelectedEvent()
    {
        if (Mode == UserMode.Editing)
        {
            Mode = UserMode.SelectedExisting;
            TextBox.Visible = false;
            ParentControl.Focus();
        }
        else if (Mode == UserMode.Moving || Mode == UserMode.ResizingBottom || Mode == UserMode.ResizingUp)
        {
            Mode = UserMode.SelectedExisting;
            ParentControl.SelectedEventsEndUpdate();
        }
    }

    public override void GoToEvent(IEvent ev)
    {
    }

    /// <summary>
    /// Selects today, commits or drops editing, and puts today's week on the top row with no
    /// partial scroll. The folder is then queried and the range reported.
    /// </summary>
    public override void GoToToday()
    {
        ParentControl.SetSelectedDateInternal(DateTime.Now.Date, DateTime.Now.Date.AddDays(1));
        markSelectionDate = DateTime.Now.Date;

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


        // selectionOnFirstRow forces today's week to the top even when it is already visible.
        UpdateMonthStartDate(true, true);
        touchScrollOffset = 0;

        refreshScrollbarPosition();

        ParentControl.UpdateFolderQuery();
        ParentControl.VisibleRangeUpdated();
    }

    /// <summary>
    /// After a DPI change, fonts are rebuilt now and metrics at the next paint.
    /// </summary>
    public override void Scale()
    {
        updateUnitScaleOnNextPaint = true;
        RefreshFonts(false);
    }

    /// <summary>
    /// Culture changes alter text sizes and week starts, so the metrics are recomputed at the next
    /// paint.
    /// </summary>
    public override void AfterCultureChanged()
    {
        updateUnitScaleOnNextPaint = true;
    }

    /// <summary>
    /// Hides the editor and writes the title only if it changed. A failed save shows a warning and
    /// leaves the old title.
    /// </summary>
    private void SaveActual()
    {
        if (ParentControl.SelectedEvent != null)
        {
            TextBox.Visible = false;

            if (ParentControl.SelectedEvent.Summary != TextBox.TextWithoutPlaceholder)
            {
                try
                {
                    ParentControl.SelectedEvent.Summary = TextBox.TextWithoutPlaceholder;
                    ParentControl.SelectedEventChanged();
                }
                catch (OperationException ex)
                {
                    MessageBox.Show(ParentControl, ex.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }

            ParentControl.Focus();
        }
    }

    /// <summary>
    /// On focus loss, a new event is created if a title was typed and dropped otherwise. Title
    /// edits are saved, and moves or resizes are committed.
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
            }
            else
            {
                ParentControl.SelectedEvent = CreateNewFromActual();
                RefreshEvents();
                TextBox.Visible = false;
                Mode = UserMode.SelectedExisting;
            }
        }

        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.ResizingBottom || Mode == UserMode.ResizingUp || Mode == UserMode.Moving)
        {
            ParentControl.SelectedEventsEndUpdate();
        }
    }

    /// <summary>
    /// Prepares the shared text box for an event. It fills the text, showing a placeholder for
    /// empty titles and the new-event sentinel, colors it like the bar, and places it over the
    /// bar's slot. ignorecurrenteventslocations puts it in slot 0, for events not yet in
    /// eventOrders.
    /// </summary>
    private void locateAndFillTextbox(IEvent ev, bool ignorecurrenteventslocations)
    {
        TextBox.SelectionStart = 0;
        TextBox.SelectionLength = 0;

        // An empty title shows the no-title text as a placeholder, and the new-event sentinel
        // shows the enter-title prompt. IsPlaceholderActive tells the callers to discard it.
        if (String.IsNullOrEmpty(ev.Summary))
        {
            TextBox.Text = LocalRes2.NoTitle;
            TextBox.IsPlaceholderActive = true;
        }
        else if (String.Equals(ev.Summary, controlCalendar_base.NewEvent))
        {
            TextBox.Text = controlCalendar_base.EnterTitle;
            TextBox.IsPlaceholderActive = true;
        }
        else
        {
            TextBox.Text = ev.Summary;
            TextBox.IsPlaceholderActive = false;
        }

        // Stored events use their own colors. A composer uses the new-event folder's colors, and
        // if no preset exists yet the current folder supplies one.
        if (ev is EventItem item)
        {
            updateColorSettings(item);
        }
        else if (ev is EventComposer)
        {
            updateColorSettings(ParentControl.FolderNew);
        }
        
        if (currentColors == null)
        {
            updateColorSettings(ParentControl.Folder);
        }

        if (currentColors != null)
        {
            TextBox.ForeColor = TextBox.PlaceholderTextColor = currentColors.ActiveContextColor;

            TextBox.BackColor = currentColors.ActiveBackgroundLeft;
        }

        // Adjust TextBox boundaries

        DateTime startLocal = ev.StartLocal;
        // The range is clipped to the whole visible weeks, so width and row math stay on the grid.
        if (startLocal < MonthStartDate)
        {
            startLocal = MonthStartDate;
        }

        DateTime endLocal = ev.EndLocal;
        if (endLocal > MonthEndDate)
        {
            endLocal = MonthEndDate.AddMilliseconds(1);
        }

        int order;
        if (ignorecurrenteventslocations)
        {
            order = 0;
        }
        else
        {
            // Slot of the clipped start's row, looked up directly.
            order = eventOrders[ev][getWeekNrFromDate(startLocal)];
        }

        var factor = ScaleUtils.GetScaleFactor(ParentControl);

        var time1 = new DateTime(ev.StartLocal.Year, ev.StartLocal.Month, ev.StartLocal.Day);

        int left;
        DateTime time2;

        // Left edge is the start day's column plus the margin, one pixel more past the first
        // column, matching the bar fill.
        left = getXByDateTime(new DateTime(time1.Year, time1.Month, time1.Day)) + eventRightLeftMargin;
        if (left > eventRightLeftMargin)
        {
            left += 1;
        }

        // Vertically centred in the first slot of the start's row.
        int top = getYByDateTime(time1) + 1 + (eventHeight - fontHeight) / 2;

        // A multi-day event crossing rows is sized to the end of its first row, MonthStartDate
        // plus whole weeks. Otherwise it runs to its end day. Single-day events run to the last
        // second of their start day.
        if (ev.IsMultiday())
        {
            if (getWeekNrFromDate(endLocal.AddMilliseconds(-1)) > getWeekNrFromDate(startLocal))
            {
                time2 = MonthStartDate + new TimeSpan(7 * (getWeekNrFromDate(endLocal) -
                                                           getWeekNrFromDate(startLocal) + 1), 0, 0, 0);
            }
            else
            {
                time2 = new DateTime(endLocal.Year, endLocal.Month, endLocal.Day);
            }
        }
        else
        {
            time2 = new
                DateTime(ev.StartLocal.Year, ev.StartLocal.Month, ev.StartLocal.Day) + new TimeSpan(1, 0, 0, 0) -
                new TimeSpan(0, 0, 1);
        }

        if (ignorecurrenteventslocations)
        {
            // We aren't in the browsing mode so event is always on the first row of the week
            TextBox.Location = new Point(left, top);
        }
        else
        {
            TextBox.Location = new Point(left, top + order * (eventHeight + 1));
        }

        // Width runs from the left edge to the end point, less two margins; the height is one text
        // line.
        TextBox.Size = new Size(getXByDateTime(time2.AddMilliseconds(-1)) - TextBox.Location.X - eventRightLeftMargin * 2,
                                fontHeight);

        // Don't show events that will be over the height of this cell
        if ((order + 2) * eventHeight + ScaleUtils.Scale(factor, 8) > monthRowHeight)
        {
            // A slot lower than the cell can hold moves the box off-screen. Example: row 100, bar
            // 20, slot 3: 5 * 20 + 8 = 108 > 100.
            TextBox.Location = new Point(4000, 4000);
        }

        // Tag links the box to its event, so updateColorSettings can tell whether it is editing an
        // existing item.
        TextBox.Tag = ev;
    }

    /// <summary>
    /// Turns the n-th workday of the week into that day's offset from the week start. Example:
    /// Monday weeks with Monday, Wednesday and Friday flagged: index 1 gives 2, Wednesday. An index
    /// beyond the workday count is returned unchanged.
    /// </summary>
    private int getDayFromWorkDayIndex(int workDayIndex)
    {
        int workDayBit = 0;

        for (int i = 0; i < 7; i++)
        {
            int currentDay = (i + (int)ParentControl.WeekFirstDayOfWeek) % 7;

            if (ParentControl.WorkDays[currentDay])
            {
                workDayBit++;
            }

            if (workDayBit - 1 == workDayIndex)
            {
                return i;
            }
        }

        return workDayIndex;
    }

    /// <summary>
    /// Clicks strictly inside the control and within the visible columns give a column; anything
    /// else gives -1.
    /// </summary>
    private int getColumnByClick(int x, int y)
    {
        if (x > LEFTMARGIN && x < ParentControl.Width)
        {
            var column = (int)((x - LEFTMARGIN) / monthColumnWidth);

            if (column < VisibleDaysInWeek)
            {
                return column;
            }
        }

        return -1;
    }

    private int getColumnByClickRelative(int x, int y)
    {
        return (int)((x - LEFTMARGIN) / monthColumnWidth);
    }

    /// <summary>
    /// The row is counted after removing the scroll offset. It may be the extra row while scrolled;
    /// the weekday strip and points outside give -1.
    /// </summary>
    private int getRowByClick(int x, int y)
    {
        if (y > dayInWeekHeaderHeight && y < ParentControl.Height)
        {
            int row = (int)((y - touchScrollOffset - dayInWeekHeaderHeight) / monthRowHeight);

            if (row < internalVisibleWeeks)
            {
                return row;
            }
        }

        return -1;
    }


    /// <summary>
    /// Turns the pending range and the text box text into a saved event. The ends are sorted and
    /// widened to whole days with the floating time zone. Example: 10th 14:00 to 12th 09:00 becomes
    /// 10th 00:00 to 13th 00:00. The event is added, its first day selected, and selection
    /// listeners notified.
    /// </summary>
    private EventItem CreateNewFromActual()
    {
        DateTime start;
        DateTime end;

        if (internalSelectedStartDate <= internalSelectedEndDate)
        {
            start = internalSelectedStartDate;
            end = internalSelectedEndDate;
        }
        else
        {
            start = internalSelectedEndDate;
            end = internalSelectedStartDate;
        }

        string summary, description;

        DateTime from = start.Date;
        DateTime to = end.Date.AddDays(1);

        // Title and description both come from the text box text.
        ParseTextboxText(out summary, out description);

        EventItem newev = new
            (new EventComposer(null, null,
                               DateTime.UtcNow,
                               DateTime.SpecifyKind(from, DateTimeKind.Unspecified),
                               TimeZoneConvert.ConvertTimeToUtc(from, TimeZoneConvert.Floating),
                               TimeZoneConvert.Floating,
                               DateTime.SpecifyKind(to, DateTimeKind.Unspecified),
                               TimeZoneConvert.ConvertTimeToUtc(to, TimeZoneConvert.Floating),
                               TimeZoneConvert.Floating,
                               ScheduleStatus.Confirmed, summary, String.Empty, description,
                               null, null, null, String.Empty, null,
                               new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
                               ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
                               DateTime.MaxValue, DateTime.MinValue, DateTime.MinValue,
                               TimeZoneInfo.Local, null), false);

        // Initialize event with intial data
        AddNewEvent(newev);

        ParentControl.SetSelectedDate(from.Date, from.Date.AddDays(1));

        ParentControl.SelectedEventChanged();

        return newev;
    }

    /// <summary>
    /// Column of a date in view: days from the week's first day, modulo seven. Example: Wednesday
    /// (3) in a Monday week gives (3 - 1 + 7) % 7 = 2, and Sunday gives 6. For workday printing it
    /// is the count of flagged days up to the date, less one; non-workdays give -1.
    /// </summary>
    private int getWeekColumn(DateTime datetime)
    {
        if (IsDateTimeInCurrentView(datetime))
        {
            if (paintOptions is { MonthOnlyWorkdays: true })
            {
                if (!ParentControl.WorkDays[(int)datetime.DayOfWeek])
                {
                    return -1;
                }

                int workDayBit = 0;

                for (int i = 0; i <= ((int)datetime.DayOfWeek - (int)ParentControl.WeekFirstDayOfWeek + 7) % 7; i++)
                {
                    if (ParentControl.WorkDays[(i + (int)ParentControl.WeekFirstDayOfWeek) % 7])
                    {
                        workDayBit++;
                    }
                }

                return workDayBit - 1;
            }

            return ((int)datetime.DayOfWeek - (int)ParentControl.WeekFirstDayOfWeek + 7) % 7;
        }

        return -1;
    }

    /// <summary>
    /// Unrounded left edge of a column. Callers round as needed.
    /// </summary>
    private float getColumnX(int column)
    {
        return LEFTMARGIN + column * monthColumnWidth;
    }

    /// <summary>
    /// Header text color alternates with month parity, so neighbouring months stay distinguishable.
    /// Even month numbers use MonthViewDayHeaderFontColor.
    /// </summary>
    private Color getHeaderColorForDay(DateTime day)
    {
        if (day.Month % 2 == 0)
        {
            return ParentControl.CalendarColors.MonthViewDayHeaderFontColor;
        }

        return ParentControl.CalendarColors.MonthViewDayHeaderEvenFontColor;
    }

    /// <summary>
    /// Background alternates with month parity: even month numbers use brushNormal, odd ones
    /// brushNormal2.
    /// </summary>
    private SolidBrush getBackgroundBrushForDayNotSelected(DateTime day)
    {
        if (day.Month % 2 == 0)
        {
            return brushNormal;
        }

        return brushNormal2;
    }

    /// <summary>
    /// Days inside the selection are highlighted only in the listed modes. Editing is not among
    /// them, so an existing event's title edit shows no selection fill.
    /// </summary>
    private bool isSelected(DateTime day)
    {
        return (Mode == UserMode.Browsing || Mode == UserMode.ClickedInCorrectArea ||
                Mode == UserMode.DraggedInCorrectArea ||
                Mode == UserMode.Creating || Mode == UserMode.InitialEditing || Mode == UserMode.SelectedExisting ||
                Mode == UserMode.Moving ||
                Mode == UserMode.ResizingBottom || Mode == UserMode.ResizingUp) &&
               (day.Date >= ParentControl.SelectedDateStart &&
                day.Date < ParentControl.SelectedDateEnd);
    }

    /// <summary>
    /// Screen cells use the selection or month-parity brush. On paper, a range touching three or
    /// more months makes the second month white and the rest light gray. Otherwise the month with
    /// more days in the range is white. Example: from the 28th of a 30-day month, 2 days left
    /// against more days in the next month makes the next month white.
    /// </summary>
    private Brush getBackgroundBrushForDay(DateTime day, bool paintToPrinter)
    {
        if (!paintToPrinter)
        {
            if (isSelected(day))
            {
                return brushSelected;
            }

            return getBackgroundBrushForDayNotSelected(day);
        }

        if (paintToPrinter)
        {
            int last = MonthEndDate.Year == MonthStartDate.Year
                           ? MonthEndDate.Month - MonthStartDate.Month + 1
                           : 12 - MonthStartDate.Month + MonthEndDate.Month + 1;

            if (last >= 3)
            {
                if (day.Month == (MonthStartDate.Month < 12 ? MonthStartDate.Month + 1 : 1))
                {
                    return Brushes.White;
                }

                return new SolidBrush(Color.FromArgb(247, 247, 247));
            }

            int main = DateTime.DaysInMonth(MonthStartDate.Year, MonthStartDate.Month) - MonthStartDate.Day >
                       MonthEndDate.Day
                           ? MonthStartDate.Month
                           : MonthEndDate.Month;

            if (day.Month != main)
            {
                return new SolidBrush(Color.FromArgb(247, 247, 247));
            }

            return Brushes.White;
        }

        return brushNormal;
    }

    /// <summary>
    /// Rectangle of a day's cell. Each earlier column and row adds one pixel, stepping over the
    /// grid lines.
    /// </summary>
    public Rectangle GetDayRectangle(DateTime dateTime)
    {
        int column = getWeekColumn(dateTime);
        int row = getWeekNrFromDate(dateTime);

        return new Rectangle((int)monthColumnWidth * column + column, (int)monthRowHeight * row + dayInWeekHeaderHeight + row,
                             (int)monthColumnWidth, (int)monthRowHeight);
    }

    /// <summary>
    /// Slot of an event in a row. An event missing from eventOrders is reported once in the
    /// background and gives -1; callers then skip it.
    /// </summary>
    public int GetEventOrder(IEvent eventItem, int weekNumber)
    {
        try
        {
            return eventOrders[eventItem][weekNumber];
        }
        catch (KeyNotFoundException exception)
        {
            if (!notFoundErrorEcountered)
            {
                ThreadPool.QueueUserWorkItem(a => Program.ErrorReporterFactory.Create()
                                                          .ReportException(exception, ReporterMode.Write));

                notFoundErrorEcountered = true;
            }

            return -1;
        }
    }

    /// <summary>
    /// Bar rectangle of an event, or of the pending range when the event is null, in one week row.
    /// The event is clipped to the week, and an end at midnight counts as the previous day. A given
    /// dateTime narrows the bar to that single day. The bar is shortened by the right gap when it
    /// ends in this row, capped before the scrollbar, and inset one pixel.
    /// </summary>
    public Rectangle GetEventItemRectangle(EventItem eventItem, DateTime weekStartDate, DateTime? dateTime = null, bool paintToPrinter = false)
    {
        int weekNr = getWeekNrFromDate(weekStartDate);
        int eventOrder = 0;

        DateTime endOfWeek = weekStartDate + new TimeSpan(VisibleDaysInWeek, 0, 0, 0);

        bool overlaps = false;
        DateTime start;
        DateTime end;

        if (eventItem is not null)
        {
            start = eventItem.StartLocal;
            end = eventItem.EndLocal;

            if (start < weekStartDate)
            {
                start = weekStartDate;
            }

            // An event running past the week is cut at the week's last millisecond and marked as
            // overlapping, so it keeps no right gap.
            if (end >= endOfWeek)
            {
                if (end > endOfWeek)
                {
                    overlaps = true;
                }

                end = endOfWeek - new TimeSpan(0, 0, 0, 0, 1);
            }
            else if (end.Hour == 0 && end.Minute == 0 && end.Second == 0 && end > start + new TimeSpan(0, 0, 0, 0, 1))
            {
                // Events ending at midnight stop a millisecond earlier, on the previous day,
                // unless they are that short.
                end -= new TimeSpan(0, 0, 0, 0, 1);
            }

            eventOrder = GetEventOrder(eventItem, weekNr);
        }
        else
        {
            // Sorts...
            if (internalSelectedStartDate <= internalSelectedEndDate)
            {
                start = internalSelectedStartDate;
                end = internalSelectedEndDate;
            }
            else
            {
                start = internalSelectedEndDate;
                end = internalSelectedStartDate;
            }

            if (start < weekStartDate)
            {
                start = weekStartDate;
            }

            if (end >= endOfWeek)
            {
                if (end > endOfWeek)
                {
                    overlaps = true;
                }

                // The pending range is cut one second before the week's end.
                end = endOfWeek - new TimeSpan(0, 0, 0, 1);
            }
        }

        Rectangle rectangle = new Rectangle();

        if (dateTime.HasValue)
        {
            rectangle.X = getXByDateTime(new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day));

            rectangle.Width = getXByDateTime(new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day,
                                                          23, 59, 59)) - rectangle.X;
        }
        else
        {
            rectangle.X = getXByDateTime(new DateTime(start.Year, start.Month, start.Day));

            rectangle.Width =
                getXByDateTime(new DateTime(end.Year, end.Month, end.Day, 23, 59, 59)) - rectangle.X;
        }

        // The right gap is kept only where the bar really ends: no overlap, and for a single day
        // only when it is the end day.
        if (!overlaps && !dateTime.HasValue || !overlaps && dateTime.HasValue && dateTime.Value.Day == end.Day)
        {
            rectangle.Width = Math.Max(0, rectangle.Width - freeEventSpaceOnTheRight);
        }

        rectangle.Y = getYByDateTime(weekStartDate) + eventOrder * (eventHeight + 1);

        rectangle.Height = eventHeight;

        if (!paintToPrinter)
        {
            // On the screen the bar stops 2 pixels before the scrollbar.
            rectangle.Width = Math.Min(rectangle.Width, InnerWidth - 2 - rectangle.Left);
        }

        // Bars not starting at the left edge move one pixel right, keeping the grid line visible.
        if (rectangle.X > 0)
        {
            rectangle.X += 1;
            rectangle.Width -= 1;
        }

        rectangle.Y += 1;

        return rectangle;
    }

    #region Events order calculation

    private void setEventsOrders()
    {
        // Slots are computed for every laid-out row, including the extra scroll row.
        CalendarUtils.UpdateEventsOrders(eventOrders, ParentControl.EventsToShow, internalVisibleWeeks, internalMonthStartDate);
    }

    #endregion

    /// <summary>
    /// Counts the events overlapping each visible day into numberOfEventsInDay, from
    /// VisiblePartStart row by row. IsOrderPrintableInDay uses these counts to tell whether a slot
    /// is a day's last.
    /// </summary>
    private void refreshEventsReachedMaximumForDays()
    {
        int[] allEvents = new int[internalVisibleWeeks * VisibleDaysInWeek];

        if (ParentControl.EventsToShow == null)
        {
            return;
        }

        for (int i = 0; i < internalVisibleWeeks; i++)
        {
            DateTime startOfCurrentWeek;

            try
            {
                // Rows past the end of the DateTime range stop the count.
                startOfCurrentWeek = ParentControl.VisiblePartStart + new TimeSpan(7 * i, 0, 0, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                // day is beyond week view, just ignore it
                break;
            }

            for (int j = 0; j < VisibleDaysInWeek; j++)
            {
                numberOfEventsInDay[i * VisibleDaysInWeek + j] = 0;

                DateTime dayStart, dayEnd;

                try
                {
                    dayStart = startOfCurrentWeek + new TimeSpan(j, 0, 0, 0);
                    dayEnd = startOfCurrentWeek + new TimeSpan(j + 1, 0, 0, 0);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // day is beyond week view, just ignore it
                    break;
                }

                foreach (EventItem ev in ParentControl.EventsToShow)
                {
                    if (ev.IsOverlapping(dayStart, dayEnd))
                    {
                        allEvents[i * VisibleDaysInWeek + j]++;
                    }
                }

                numberOfEventsInDay[i * VisibleDaysInWeek + j] = allEvents[i * VisibleDaysInWeek + j];
            }
        }
    }

    /// <summary>
    /// Moves the scrollbar thumb to the current start and offset.
    /// </summary>
    private void refreshScrollbarPosition()
    {
        ScrollBar.DoubleValue = ScrollBarValueFromWorld();
    }

    /// <summary>
    /// Lays the scrollbar along the right edge below the weekday strip and keeps its value. A full
    /// refresh also recentres the window one year before today and sets the range: 104 weeks for
    /// two years, one row per small step and one page of visible weeks.
    /// </summary>
    private void RefreshScrollbarProperties(bool justLayout = false)
    {
        var offset = ScrollBarValueFromWorld();

        ScrollBar.Location = new Point(ParentControl.ClientSize.Width - ScrollBar.Size.Width, dayInWeekHeaderHeight + 1);
        ScrollBar.Size = new Size(ScrollBar.Size.Width, InnerHeight - dayInWeekHeaderHeight);

        ScrollBar.DoubleValue = offset;

        if (justLayout)
        {
            return;
        }

        // The window is centred on today, not on the selection.
        DateTime thisMonthStartDate = DateTime.Now.Date;
        DateTime startOfWeek = getStartOfTheWeek(thisMonthStartDate.AddYears(-1));
        DateTime endOfWeek = ScrollBarEndDate(startOfWeek);

        scrollBarStartDate = startOfWeek;

        TimeSpan elapsed = endOfWeek - startOfWeek;
        // Two years from a week start is 730 or 731 days, so Maximum is 104.
        ScrollBar.Maximum = elapsed.Days / 7;
        ScrollBar.SmallChange = 1;
        ScrollBar.LargeChange = VisibleWeeks;
    }

    /// <summary>
    ///     Gets the date of the first day of the week containing the specified DateTime.
    /// </summary>
    /// <param name="date">The date and time in the week to get the first day of.</param>
    /// <returns>The date of the first day of the specified week.</returns>
    public DateTime getStartOfTheWeek(DateTime date)
    {
        // Steps back to the configured first day of the week and drops the time. Example: a Sunday
        // with Monday weeks gives 0 - 1 = -1, wrapped to 6 days back.
        int dayOfWeek = (int)date.DayOfWeek;
        var span = new TimeSpan(dayOfWeek - (int)ParentControl.WeekFirstDayOfWeek, 0, 0, 0);
        if (span < TimeSpan.Zero)
        {
            span = new TimeSpan(7, 0, 0, 0) + span;
        }

        DateTime startOfWeek = date - span;
        return new DateTime(startOfWeek.Year, startOfWeek.Month, startOfWeek.Day);
    }

    /// <summary>
    /// Picks one of three resource texts for 1, 2 to 4, or 5 or more hidden events. Zero or a
    /// negative count gives an empty string.
    /// </summary>
    private string GetButtonDetailText(int invisibleEvents)
    {
        string s = "";
        if (invisibleEvents > 0)
        {
            if (invisibleEvents == 1)
            {
                s = LocalRes.OneMoreEvent;
            }
            else if (invisibleEvents < 5)
            {
                s = string.Format(LocalRes.TwoToFourMoreEvents, invisibleEvents);
            }
            else
            {
                s = String.Format(LocalRes.MoreThanFourMoreEvents, invisibleEvents);
            }
        }

        return s;
    }

    /// <summary>
    /// Forwards to GoToEvent.
    /// </summary>
    public void ScrollToEventItem(EventItem eventItem)
    {
        GoToEvent(eventItem);
    }
}

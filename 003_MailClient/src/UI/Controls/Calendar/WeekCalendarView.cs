/*
 * Holds the state, layout and drawing resources of a calendar view that shows days as columns, and
 * handles both the week and the day view types. Layout metrics start as fixed base values in
 * updateUnitScale. They are multiplied by the control's scale factor for the screen and kept
 * unscaled for the printer. After that, the pens and brushes are rebuilt from the parent's
 * calendar colors. The constructor builds fonts and the location image, subscribes to theme and
 * parent-setting events, and sets the start date and scaling. RefreshEvents recomputes event
 * placement and, on screen, moves the edit textbox onto the event being edited.
 */
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Themes;
using MailClient.QuickActions;
using MailClient.Resources.UI.Controls;
using MailClient.Schedule.Attendee;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Settings;
using MailClient.Utils;
using static MailClient.Utils.CalendarUtils;
using MailClient.VObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Web;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar;

public partial class WeekCalendarView : CalendarView, IDisposable
{
    #region Layout metrics

    /// <summary>
    /// Set to base values in updateUnitScale on every call and then scaled for the screen only.
    /// Because each call starts again from the base values, repeated calls do not compound the
    /// scaling.
    /// </summary>
    private int weekHeaderHeight;
    private int eventRightLeftMargin;
    private int middleTextMargin;
    private int splitterBarHeight;
    private int eventHeaderHeight;
    private int eventItemYAxisMargin;
    private int eventItemYAxisTopBottomMargin;
    private int additionalIconAndTextMarginBetween;
    private int eventHeaderCategoryHeight;
    private int multidayEventHeight;
    private int multidayEventItemYAxisMargin;
    private int minEventHeight;
    private int shortEventLeftMarginWidth;
    private int minWidthForCaption;
    private int minWidthForAdditionalText;
    private int minWidthForAdditionalTextWithIcon;
    private int eventCategoryWidth;
    private int eventCategoryWidthMargin;
    private int eventCategoryHeight;
    private int eventIconsHeight;
    private int nowLineCircleDiameter;
    private int ellipseTopHeaderDiameter;
    /// <summary>
    /// Copy of FreeRightEventSpace, scaled for the screen. WeekColumnClientWidth subtracts it from
    /// each column's width.
    /// </summary>
    private int freeRightEventSpaceScaled;

    #endregion Layout metrics

    #region Graphic objects

    /// <summary>
    /// Assigned together by RefreshFonts. fontsCreatedForPrinter records whether they were built
    /// for the printer or the screen.
    /// </summary>
    private Font fontCaptionItalic;
    private Font fontCaptionSemibold;
    private Font fontCaptionSemiboldStrikethrough;
    private Font fontCaptionRegular;
    private Font fontCaptionBold;
    private Font fontHours;
    private Font fontHeader;
    private Font fontAllDayInHeader;
    private Font fontLabelHours;
    private Font fontLabelMinutes;
    /// <summary>
    /// Rebuilt by initGraphicObjects from ParentControl.CalendarColors. Each old instance is
    /// disposed before it is replaced.
    /// </summary>
    private Pen penStrongerLine;
    private Pen penLighterLine;
    private Pen penVeryLightLine;
    private Pen penDarkerLine;
    private Pen penHeaderBorder;
    private Brush brushHeader;
    private SolidBrush brushBackgroundHoursPanel;
    private SolidBrush brushBackgroundHours;
    private SolidBrush brushBackgroundOffHours;
    private SolidBrush brushBackgroundActive;
    private Brush brushBackgroundToday;
    private Brush brushBackgroundAllDay;
    private SolidBrush brushBackgroundDayEllipse;
    private SolidBrush brushBackgroundSubheader;
    private SolidBrush brushSplitterLine;
    private ColorPreset currentColors;
    private Pen penEventActiveBorder;
    private Pen penEventInactiveBorder;
    private Pen penEventIsInvitationBorder;

    #endregion Graphic objects

    #region State

    private bool selectedExistingOnlyByMouseDown;
    private bool changingSelectedDate;
    /// <summary>
    /// Flags that defer work to a later paint instead of doing it at once;
    /// ThemeManager_ThemeChanged sets the graphic-objects flag.
    /// </summary>
    private bool updateUnitScaleOnNextPaint;
    private bool updateGraphicObjectsOnNextPaint;
    /// <summary>
    /// Starts as null and is assigned by RefreshFonts, which the constructor calls. updateUnitScale
    /// compares it with the requested target to decide whether the fonts must be rebuilt.
    /// </summary>
    private bool? fontsCreatedForPrinter;
    private DateTime markSelectionDate;
    private DateTime internalSelectedStartDate;
    private DateTime internalSelectedEndDate;
    private TimeSpan weekStartHour;
    private Point lastClickLocation;
    private ResizeDirection resizeDirection;
    /// <summary>
    /// Top of the hour grid. The public WeekMainVerticalPosition property adjusts it when printing.
    /// </summary>
    private int weekMainVerticalPosition;
    private DateTime lastSelectedDateTimeByRightClick;
    private bool lastSelectedAllDayByRightClick;
    private bool draggingSelectedEventWithItsSecondPart;
    private int touchScrollOffset;
    private TouchScrollHorizontalDirection touchScrollHorizontalDirection;
    private bool inertiaScrollStepStarted;
    private RealMode actualRealMode;
    private ZoomHandler zoomHandler;

    #endregion State

    #region Properties

    /// <summary>
    /// The setter acts only on a real change: it raises HoursPanelWidthChanged and relays out
    /// events. Assigning the same width again, as updateUnitScale may do, costs nothing.
    /// </summary>
    [DefaultValue(56)]
    public int HoursPanelWidth
    {
        get => hoursPanelWidth;
        set
        {
            if (value != hoursPanelWidth)
            {
                hoursPanelWidth = value;
                HoursPanelWidthChanged?.Invoke(this, new EventArgs());
                RefreshEvents();
            }
        }
    }

    [DefaultValue(8)]
    public int FreeRightEventSpace { get; set; } = 8;

    /// <summary>
    /// Returns the default DateTime (MinValue) when there are no visible days.
    /// </summary>
    public DateTime WeekStartDate
    {
        get
        {
            if (VisibleDays.Count > 0)
            {
                return VisibleDays[0];
            }

            return new DateTime();
        }
    }

    /// <summary>
    /// Last instant of the last visible day. For a last day at 00:00, subtracting 1 ms and adding
    /// one day gives 23:59:59.999 of that same day. Returns the default DateTime when there are no
    /// visible days.
    /// </summary>
    public DateTime WeekEndDate
    {
        get
        {
            if (VisibleDays.Count > 0)
            {
                return VisibleDays[^1] - new TimeSpan(0, 0, 0, 0, milliseconds: 1) + new TimeSpan(1, 0, 0, 0);
            }

            return new DateTime();
        }
    }

    /// <summary>
    /// Same as WeekStartDate but over internalVisibleDays, so it can fall inside the previewed
    /// earlier period.
    /// </summary>
    public DateTime internalWeekStartDate
    {
        get
        {
            if (internalVisibleDays.Count > 0)
            {
                return internalVisibleDays[0];
            }

            return new DateTime();
        }
    }

    /// <summary>
    /// Last instant of the last internal day, which may lie in the previewed next period; computed
    /// like WeekEndDate.
    /// </summary>
    public DateTime internalWeekEndDate
    {
        get
        {
            if (internalVisibleDays.Count > 0)
            {
                return internalVisibleDays[^1] - new TimeSpan(0, 0, 0, 0, milliseconds: 1) + new TimeSpan(1, 0, 0, 0);
            }

            return new DateTime();
        }
    }

    /// <summary>
    /// Converts the hour into a scroll offset as a fraction of the grid's virtual height. For
    /// example, 8:00 is 1/3 of a day, so with virtualHeight 2400 the offset is 800. The offset is
    /// capped at ScrollBar.Maximum and applied only while the view is active, but the hour is
    /// always stored.
    /// </summary>
    public TimeSpan WeekStartHour
    {
        get => weekStartHour;
        set
        {
            weekStartHour = value;
            int scroll = (int) (virtualHeight * (float) weekStartHour.TotalDays);

            if (scroll > ScrollBar.Maximum)
            {
                scroll = ScrollBar.Maximum;
            }

            if (IsActive)
            {
                ScrollBar.Value = scroll;
            }
        }
    }

    /// <summary>
    /// Width of one day column. For the printer it is taken from the paint rectangle; on screen it
    /// comes from InnerWidth and is clamped at zero. Example: InnerWidth 756, hours panel 56 and 7
    /// days give 100 per column.
    /// </summary>
    private float WeekColumnWidth
    {
        get
        {
            if (paintOptions != null && paintOptions.PaintToPrinter)
            {
                return (float) (PaintRectangle.Width - hoursPanelWidth) / (float) VisibleDays.Count;
            }

            return Math.Max(0f, (float) (InnerWidth - hoursPanelWidth) / (float) VisibleDays.Count);
        }
    }

    private int HorizontalScrollWidth => InnerWidth - hoursPanelWidth;

    [DefaultValue(false)]
    public bool SingleDayOnlyHeader { get; set; }

    /// <summary>
    /// Column width left for event boxes. With the example above and a scaled free space of 8, this
    /// is 92.
    /// </summary>
    private float WeekColumnClientWidth => WeekColumnWidth - freeRightEventSpaceScaled;

    /// <summary>
    /// Index of the visible day whose date equals the parent's selected date, or -1 when that date
    /// is not shown.
    /// </summary>
    public int SelectedColumn
    {
        get
        {
            int i = 0;

            foreach (DateTime visibleDate in VisibleDays)
            {
                if (ParentControl.SelectedDate.Date == visibleDate.Date)
                {
                    return i;
                }

                i++;
            }

            return -1;
        }
    }

    /// <summary>
    /// The scrollbar's width is subtracted because the scrollbar sits inside the parent's client
    /// area.
    /// </summary>
    public int InnerWidth => ((Control) ParentControl).ClientSize.Width - ((Control) ScrollBar).Width;

    public int InnerHeight => ((Control) ParentControl).ClientSize.Height;

    /// <summary>
    /// When printing, the grid top is moved up by splitterBarHeight - 1.
    /// </summary>
    public int WeekMainVerticalPosition
    {
        get
        {
            if (paintOptions != null && paintOptions.PaintToPrinter)
            {
                return weekMainVerticalPosition - splitterBarHeight + 1;
            }

            return weekMainVerticalPosition;
        }
        set => weekMainVerticalPosition = value;
    }

    /// <summary>
    /// Height of the grid area below the top section, never negative.
    /// </summary>
    private int WeekMainVisibleHeight
    {
        get
        {
            int result = InnerHeight - WeekMainVerticalPosition;
            if (result > 0)
            {
                return result;
            }

            return 0;
        }
    }

    public RealMode ActualRealMode => actualRealMode;

    /// <summary>
    /// The view's own visibleDays list when it is set; otherwise the parent's list.
    /// </summary>
    public List<DateTime> VisibleDays
    {
        get
        {
            if (visibleDays == null)
            {
                return ParentControl.VisibleDays;
            }

            return visibleDays;
        }
    }

    /// <summary>
    /// Visible days plus the previewed days of the previous and/or next period, in date order;
    /// without previews it is just VisibleDays. A period is 1 day in Day mode and 7 otherwise.
    /// Previous days are VisibleDays[0] - period + i. Example in week mode: i = 0 gives the date 7
    /// days before the first visible day. The weekday used for the WorkDays filter is (i +
    /// WeekFirstDayOfWeek) % 7, computed from the setting and not from the date.
    /// </summary>
    private List<DateTime> internalVisibleDays
    {
        get
        {
            if (!ParentControl.PreviewEventsFromPreviousTimePeriod && !ParentControl.PreviewEventsFromNextTimePeriod)
            {
                return VisibleDays;
            }

            List<DateTime> result = new List<DateTime>();

            if (ParentControl.PreviewEventsFromPreviousTimePeriod)
            {
                for (int i = 0; i < (actualRealMode == RealMode.Day ? 1 : 7); i++)
                {
                    int day = (i + (int) ParentControl.WeekFirstDayOfWeek) % 7;
                    if (!ParentControl.ShowWorkDaysOnly || (ParentControl.ShowWorkDaysOnly && ParentControl.WorkDays[day]))
                    {
                        try
                        {
                            // DateTime arithmetic throws ArgumentOutOfRangeException past MinValue
                            // or MaxValue; the loop then stops and keeps the days already added.
                            result.Add(ParentControl.VisibleDays[0] + new TimeSpan(-(actualRealMode == RealMode.Day ? 1 : 7) + i, 0, 0, 0));
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            break;
                        }
                    }
                }
            }


            // The current days are added between the previous and next blocks so that the list
            // stays in chronological order.
            foreach (var day in VisibleDays)
            {
                result.Add(day);
            }

            if (ParentControl.PreviewEventsFromNextTimePeriod)
            {
                for (int i = 0; i < (actualRealMode == RealMode.Day ? 1 : 7); i++)
                {
                    int day = (i + (int) ParentControl.WeekFirstDayOfWeek) % 7;
                    if (!ParentControl.ShowWorkDaysOnly || (ParentControl.ShowWorkDaysOnly && ParentControl.WorkDays[day]))
                    {
                        try
                        {
                            // Next-period days are VisibleDays[0] + period + i. In week mode, i =
                            // 0 gives the date 7 days after the first visible day, with the same
                            // work-day filter and overflow handling.
                            result.Add(ParentControl.VisibleDays[0] + new TimeSpan(actualRealMode == RealMode.Day ? 1 : 7, 0, 0, 0) + new TimeSpan(i, 0, 0, 0));
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Recomputed at the end of RefreshEvents.
    /// </summary>
    private int skippingHourLabelRate = 1;

    private readonly Pen blackPen = Pens.Black;

    /// <summary>
    /// Clip rectangle of the paint options when they are set (for example when printing); otherwise
    /// the parent's client rectangle.
    /// </summary>
    public Rectangle PaintRectangle => paintOptions?.ClipRectangle ?? ((Control) ParentControl).ClientRectangle;

    /// <summary>
    /// When printing, the rectangle is shrunk by printClipInset; on screen it equals
    /// PaintRectangle.
    /// </summary>
    protected Rectangle ClipRectangle
    {
        get
        {
            if (!IsPaintingToPrinter)
            {
                return PaintRectangle;
            }

            return PaintRectangle.Inset(printClipInset);
        }
    }

    public override bool IsPaintingToPrinter => paintOptions is {PaintToPrinter: true};

    #endregion Properties

    #region Event handlers

    public event EventHandler HoursPanelWidthChanged;

    #endregion Event handlers

    private int hoursPanelWidth = 56; //The width of the area showing the hours in the current day.

    /// <summary>
    /// RefreshFonts must run before updateUnitScale, because updateUnitScale measures text with
    /// fontCaptionSemibold and fontHours. updateUnitScale is called without a Graphics, so the
    /// hours panel keeps its default width until a call that passes one. Because the fonts were
    /// already built for the screen, that call does not rebuild them.
    /// </summary>
    public WeekCalendarView(controlCalendar controlcalendar, TextBoxExCalendar textbox, ControlScrollBar scrollbar) : base(controlcalendar, textbox, scrollbar)
    {
        Mode = UserMode.Browsing;
        HandledViewType = controlCalendar.ViewType.Week;
        HandledViewType2 = controlCalendar.ViewType.Day;
        resizeDirection = ResizeDirection.Up;
        actualRealMode = RealMode.Week;
        multidayEventOrders = new Dictionary<IEvent, int>();
        eventsSizesAndLocations = new Dictionary<IEvent, EventSizeAndLocation>();
        // The grid opens scrolled to 8:00 until WeekStartHour is set.
        weekStartHour = new TimeSpan(8, 0, 0);

        // The theme subscription is skipped in design mode.
        if (!UIUtils.DesignMode)
        {
            ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
        }

        RefreshFonts(false);
        createImages();
        ParentControl.ShownHoursChanged += controlCalendar_ShownHoursChanged;
        ParentControl.ShowWorkDaysChanged += controlCalendar_ShowWorkDaysChanged;
        ParentControl.ShowUpcomingDaysChanged += controlCalendar_ShowUpcomingDaysChanged;
        //Set the stage up like if the start date is the current date (we also have to set at the same time the row and col indexes.
        UpdateWeekStartDate(true, false);
        //Set up the scaling
        updateUnitScale(false);
        ((Control) ParentControl).Invalidate();
    }

    /// <summary>
    /// Unsubscribes from theme changes and disposes the pens and brushes created by
    /// initGraphicObjects.
    /// </summary>
    public void Dispose()
    {
        ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;
        brushBackgroundToday?.Dispose();
        brushBackgroundHoursPanel?.Dispose();
        brushBackgroundActive?.Dispose();
        brushBackgroundHours?.Dispose();
        brushBackgroundOffHours?.Dispose();
        brushBackgroundAllDay?.Dispose();
        brushBackgroundDayEllipse?.Dispose();
        brushBackgroundSubheader?.Dispose();
        brushSplitterLine?.Dispose();

        brushHeader?.Dispose();
        penStrongerLine?.Dispose();
        penLighterLine?.Dispose();
        penVeryLightLine?.Dispose();
        penDarkerLine?.Dispose();
        penHeaderBorder?.Dispose();

        penEventActiveBorder?.Dispose();

        penEventIsInvitationBorder?.Dispose();
    }

    /// <summary>
    /// Only marks the graphic objects as stale; nothing is rebuilt inside the theme event itself.
    /// </summary>
    private void ThemeManager_ThemeChanged(object sender, EventArgs e)
    {
        updateGraphicObjectsOnNextPaint = true;
    }

    /// <summary>
    /// Must run after the metrics are set, because the header gradients are sized from
    /// weekHeaderHeight. That is why updateUnitScale calls it last.
    /// </summary>
    private void initGraphicObjects()
    {
        brushBackgroundToday?.Dispose();
        // Without a week header, a height of 1 keeps the gradient rectangle from being zero high.
        // The today gradient starts at y = 1, below the header's top line.
        brushBackgroundToday = CommonPaintUtils.CreateLinearGradientBrush(new Rectangle(0, 1, 10, ParentControl.DisplayWeekHeader ? weekHeaderHeight - 1 : 1),
            ParentControl.CalendarColors.TodayHeaderBackgroundStart, ParentControl.CalendarColors.TodayHeaderBackgroundEnd, LinearGradientMode.Vertical);

        brushBackgroundHoursPanel?.Dispose();
        brushBackgroundHoursPanel = new SolidBrush(ParentControl.CalendarColors.HoursBackground);
        brushBackgroundActive?.Dispose();
        brushBackgroundActive = new SolidBrush(ParentControl.CalendarColors.SelectedDayBackground);
        brushBackgroundHours?.Dispose();
        brushBackgroundHours = new SolidBrush(ParentControl.CalendarColors.WorkingHoursBackground);
        brushBackgroundOffHours?.Dispose();
        brushBackgroundOffHours = new SolidBrush(ParentControl.CalendarColors.NonWorkingHoursBackground);
        brushBackgroundAllDay?.Dispose();
        brushBackgroundAllDay = new SolidBrush(ParentControl.CalendarColors.AllDayBackground);
        brushBackgroundDayEllipse?.Dispose();
        brushBackgroundDayEllipse = new SolidBrush(ParentControl.CalendarColors.HeaderTodayCircleColor);
        brushBackgroundSubheader?.Dispose();
        brushBackgroundSubheader = new SolidBrush(ParentControl.CalendarColors.SubheaderBackground);
        brushSplitterLine?.Dispose();
        brushSplitterLine = new SolidBrush(ThemeManager.Instance.GetActiveTheme(this).LightLine);

        brushHeader?.Dispose();
        brushHeader = CommonPaintUtils.CreateLinearGradientBrush(new Rectangle(0, 0, eventHeaderHeight, ParentControl.DisplayWeekHeader ? weekHeaderHeight : 1),
            ParentControl.CalendarColors.HeaderBackgroundStart, ParentControl.CalendarColors.HeaderBackgroundEnd, LinearGradientMode.Vertical);

        penStrongerLine?.Dispose();
        penStrongerLine = new Pen(ParentControl.CalendarColors.GridStrongLine);
        penLighterLine?.Dispose();
        penLighterLine = new Pen(ParentControl.CalendarColors.GridLightLine);
        penVeryLightLine?.Dispose();
        penVeryLightLine = new Pen(ParentControl.CalendarColors.GridVeryLightLine);
        penDarkerLine?.Dispose();
        penDarkerLine = new Pen(ParentControl.CalendarColors.GridDarkLine);
        penHeaderBorder?.Dispose();
        penHeaderBorder = new Pen(ParentControl.CalendarColors.HeaderBorder);

        penEventActiveBorder?.Dispose();
        penEventActiveBorder = new Pen(ParentControl.CalendarColors.SelectedEventBorder, 2f);

        penEventIsInvitationBorder?.Dispose();
        penEventIsInvitationBorder = new Pen(ParentControl.CalendarColors.InvitationBorder);
        // In GDI+ the dash pattern is in multiples of the pen width: a long dash, a gap, a dot and
        // a gap.
        float[] dashValues = {10, 2, 1, 2};
        penEventIsInvitationBorder.DashPattern = dashValues;
    }

    /// <summary>
    /// Recomputes every layout metric for the screen or the printer. When a Graphics is given it
    /// first sizes the hours panel to fit the larger of two widths: the "all day" text, or a
    /// two-digit hour label plus a minute label plus 5 scaled pixels. Two margins are added to
    /// that. Example: 40 against 18 + 9 + 5 = 32 gives 40, plus 2 × 6 = 52. That margin is the
    /// value left by the previous call, since the metrics are reset below.
    /// </summary>
    private void updateUnitScale(bool paintToPrinter, Graphics e = null)
    {
        if (e != null)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter;
            Size allDaySize = MeasureText(e, Resources.UI.Forms.AllDay, fontAllDayInHeader, new Size(int.MaxValue, int.MaxValue), flags, paintToPrinter);
            Size fontHoursSize = MeasureText(e, "20", fontLabelHours, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix, paintToPrinter);
            Size fontMinutesSize = MeasureText(e, "50", fontLabelMinutes, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix, paintToPrinter);
            HoursPanelWidth = Math.Max(allDaySize.Width, fontHoursSize.Width + fontMinutesSize.Width + ScaleUtils.Scale(ParentControl, 5)) + 2 * eventRightLeftMargin;
        }

        // Fonts are rebuilt only when the target changes between screen and printer, or when none
        // exist yet.
        if (!fontsCreatedForPrinter.HasValue || fontsCreatedForPrinter.Value != paintToPrinter)
        {
            RefreshFonts(paintToPrinter);
        }

        weekHeaderHeight = ParentControl.DisplayWeekHeader ? 40 : 0;
        eventRightLeftMargin = 6;
        middleTextMargin = 6;
        splitterBarHeight = 2; //should be also the same as for the month calendar (SplitterBarHeight), or some unexpected things can come
        eventHeaderHeight = 1;
        eventItemYAxisMargin = 5;
        eventItemYAxisTopBottomMargin = 5;
        multidayEventItemYAxisMargin = 0;
        eventHeaderCategoryHeight = 3;
        minWidthForCaption = 100;
        minWidthForAdditionalText = 15;
        minWidthForAdditionalTextWithIcon = 50;
        shortEventLeftMarginWidth = 5;
        multidayEventHeight = 20;
        additionalIconAndTextMarginBetween = 2;
        eventCategoryWidth = 4;
        eventCategoryWidthMargin = 0;
        eventCategoryHeight = 16;
        eventIconsHeight = 16;
        nowLineCircleDiameter = 10;
        ellipseTopHeaderDiameter = 28;
        freeRightEventSpaceScaled = FreeRightEventSpace;

        // fontHeight is the taller of an "M" in the caption font and in the hours font. timeWidth
        // is the wider of two sample times in the short time format.
        fontHeight = Math.Max(TextRenderer.MeasureText("M", fontCaptionSemibold).Height, TextRenderer.MeasureText("M", fontHours).Height);
        timeWidth = Math.Max(TextRenderer.MeasureText(DateTimeUtils.DateTimeToShorterTime(new DateTime(1901, 1, 1, 11, 0, 0)), fontHours, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix).Width,
            TextRenderer.MeasureText(DateTimeUtils.DateTimeToShorterTime(new DateTime(1901, 1, 1, 23, 59, 59)), fontHours, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix).Width);

        // For the printer, the margins stay unscaled. The screen-measured fontHeight and timeWidth
        // are divided by the OS scale factor; for example, 21 at a factor of 1.5 becomes 14.
        if (paintToPrinter)
        {
            minEventHeight = fontHeight + 2 * eventItemYAxisTopBottomMargin;

            fontHeight = (int) (fontHeight / ScaleUtils.OSScaleFactor.Width);
            timeWidth = (int) (timeWidth / ScaleUtils.OSScaleFactor.Width);
        }
        else
        {
            // On screen, every metric is multiplied by the control's scale factor. At 2.0, a
            // fontHeight of 16 plus twice the scaled margin (10) gives a minEventHeight of 36.
            SizeF currentScaleFactor = ScaleUtils.GetScaleFactor(ParentControl);
            minEventHeight = fontHeight + ScaleUtils.Scale(currentScaleFactor, eventItemYAxisTopBottomMargin) * 2;
            weekHeaderHeight = ScaleUtils.Scale(currentScaleFactor, weekHeaderHeight);
            eventRightLeftMargin = ScaleUtils.Scale(currentScaleFactor, eventRightLeftMargin);
            middleTextMargin = ScaleUtils.Scale(currentScaleFactor, middleTextMargin);
            splitterBarHeight = ScaleUtils.Scale(currentScaleFactor, splitterBarHeight);
            eventHeaderHeight = ScaleUtils.Scale(currentScaleFactor, eventHeaderHeight);
            eventItemYAxisMargin = ScaleUtils.Scale(currentScaleFactor, eventItemYAxisMargin);
            eventItemYAxisTopBottomMargin = ScaleUtils.Scale(currentScaleFactor, eventItemYAxisTopBottomMargin);
            multidayEventItemYAxisMargin = ScaleUtils.Scale(currentScaleFactor, multidayEventItemYAxisMargin);
            eventHeaderCategoryHeight = ScaleUtils.Scale(currentScaleFactor, eventHeaderCategoryHeight);
            minWidthForCaption = ScaleUtils.Scale(currentScaleFactor, minWidthForCaption);
            minWidthForAdditionalText = ScaleUtils.Scale(currentScaleFactor, minWidthForAdditionalText);
            minWidthForAdditionalTextWithIcon = ScaleUtils.Scale(currentScaleFactor, minWidthForAdditionalTextWithIcon);
            shortEventLeftMarginWidth = ScaleUtils.Scale(currentScaleFactor, shortEventLeftMarginWidth);
            multidayEventHeight = ScaleUtils.Scale(currentScaleFactor, multidayEventHeight);
            additionalIconAndTextMarginBetween = ScaleUtils.Scale(currentScaleFactor, additionalIconAndTextMarginBetween);
            eventCategoryWidth = ScaleUtils.Scale(currentScaleFactor, eventCategoryWidth);
            eventCategoryWidthMargin = ScaleUtils.Scale(currentScaleFactor, eventCategoryWidthMargin);
            eventCategoryHeight = ScaleUtils.Scale(currentScaleFactor, eventCategoryHeight);
            eventIconsHeight = ScaleUtils.Scale(currentScaleFactor, eventIconsHeight);
            nowLineCircleDiameter = ScaleUtils.Scale(currentScaleFactor, nowLineCircleDiameter);
            ellipseTopHeaderDiameter = ScaleUtils.Scale(currentScaleFactor, ellipseTopHeaderDiameter);
            freeRightEventSpaceScaled = ScaleUtils.Scale(currentScaleFactor, freeRightEventSpaceScaled);
        }

        initGraphicObjects();
    }

    /// <summary>
    /// The printer uses a fixed 9 pt base size; the screen uses the parent font's size. Caption
    /// fonts use 0.9 times the base and the header uses 1.2 times, both rounded by
    /// FontCache.RoundSize. The strikethrough font is derived from the semibold one, so it must be
    /// created after it. The hour and label fonts use fixed sizes scaled to the control whatever
    /// the target. The textbox font is updated only for the screen.
    /// </summary>
    [MemberNotNull(nameof(fontCaptionRegular), nameof(fontCaptionItalic), nameof(fontCaptionSemibold), nameof(fontCaptionSemiboldStrikethrough), nameof(fontCaptionBold), nameof(fontHeader), nameof(fontAllDayInHeader), nameof(fontHours), nameof(fontLabelHours), nameof(fontLabelMinutes))]
    public override void RefreshFonts(bool paintToPrinter)
    {
        float fontPointSize = paintToPrinter ? 9 : ((Control) ParentControl).Font.SizeInPoints;
        float sizeMedium = FontCache.RoundSize(fontPointSize * 0.9f);
        fontCaptionRegular = FontCache.CreateFont(((Control) ParentControl).Font.FontFamily, sizeMedium, FontStyle.Regular);
        fontCaptionItalic = FontCache.CreateFont(((Control) ParentControl).Font.FontFamily, sizeMedium, FontStyle.Italic);
        fontCaptionSemibold = FontCache.TryCreateSemiboldFont(((Control) ParentControl).Font.Name, sizeMedium);
        fontCaptionSemiboldStrikethrough = FontCache.CreateFont(fontCaptionSemibold.Name, fontCaptionSemibold.Size, fontCaptionSemibold.Style | FontStyle.Strikeout);
        fontCaptionBold = FontCache.CreateFont(((Control) ParentControl).Font.FontFamily, sizeMedium, FontStyle.Bold);
        fontHeader = FontCache.TryCreateSemiboldFont(((Control) ParentControl).Font.Name, FontCache.RoundSize(fontPointSize * 1.2f));
        fontAllDayInHeader = FontCache.TryCreateSemiboldFont(((Control) ParentControl).Font.Name, sizeMedium);
        fontHours = ScaleUtils.ScaleFont(((Control) ParentControl), FontCache.CreateFont(((Control) ParentControl).Font.FontFamily, 8));
        fontLabelHours = ScaleUtils.ScaleFont(((Control) ParentControl), FontCache.CreateFont("Trebuchet MS", 13));
        fontLabelMinutes = ScaleUtils.ScaleFont(((Control) ParentControl), FontCache.CreateFont("Trebuchet MS", 8));

        if (!paintToPrinter)
        {
            SetTextBoxFont();
        }

        fontsCreatedForPrinter = paintToPrinter;
    }

    /// <summary>
    /// Reapplies this view's font to the shared edit textbox when the view becomes active.
    /// </summary>
    public override void Activated()
    {
        SetTextBoxFont();
    }

    /// <summary>
    /// Builds a location icon 12 px wide and 16 px high (scaled). The 16 px source image is drawn
    /// centred horizontally: at 100% the offset is (12 - 16) / 2 = -2, so 2 px are cropped on each
    /// side.
    /// </summary>
    [MemberNotNull(nameof(locationImage))]
    private void createImages()
    {
        int size = ScaleUtils.Scale(ParentControl, 16);
        int width = ScaleUtils.Scale(ParentControl, 12);
        Image sourceImage = MultiResImageResources.LocationSmall.GetSuitableImageForSize(new Size(size, size));
        locationImage = new Bitmap(width, size);
        using (Graphics g = Graphics.FromImage(locationImage))
        {
            g.DrawImage(sourceImage, (width - size) / 2, 0);
        }
    }

    #region Event calculations

    /// <summary>
    /// Per-event layout caches. Being readonly, the dictionary instances created in the constructor
    /// are never replaced; only their contents change.
    /// </summary>
    private readonly Dictionary<MailClient.Schedule.Event.IEvent, EventSizeAndLocation> eventsSizesAndLocations;
    private readonly Dictionary<MailClient.Schedule.Event.IEvent, int> multidayEventOrders;
    private Image locationImage;

    #endregion Event calculations

    /// <summary>
    /// When null, VisibleDays falls back to the parent's list.
    /// </summary>
    private List<DateTime> visibleDays;
    /// <summary>
    /// Null during normal screen painting. Several properties check its PaintToPrinter flag to
    /// switch between printer and screen layout.
    /// </summary>
    private CalendarPaintOptions paintOptions;

    private int timeWidth;
    private int virtualHeight;
    private int fontHeight;
    private bool handlingDoubleClick;

    /// <summary>
    /// A running edit is saved and stays selected. A new event that was never saved is dropped by
    /// hiding the textbox. Both happen before the visible days are recomputed and the control is
    /// repainted.
    /// </summary>
    private void controlCalendar_ShowUpcomingDaysChanged(object sender, EventArgs e)
    {
        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.InitialEditing)
        {
            TextBox.Visible = false;
            Mode = UserMode.Browsing;
        }

        UpdateWeekStartDate(true, true);
        ((Control) ParentControl).Invalidate();
    }

    /// <summary>
    /// Handles a change to the work-days-only setting the same way as the upcoming-days handler.
    /// </summary>
    private void controlCalendar_ShowWorkDaysChanged(object sender, EventArgs e)
    {
        if (Mode == UserMode.Editing)
        {
            SaveActual();
            Mode = UserMode.SelectedExisting;
        }
        else if (Mode == UserMode.InitialEditing)
        {
            TextBox.Visible = false;
            Mode = UserMode.Browsing;
        }

        UpdateWeekStartDate(true, true);
        ((Control) ParentControl).Invalidate();
    }

    /// <summary>
    /// Recomputes the start hour, then reruns the resize handling with a null sender so the layout
    /// matches the new hour range.
    /// </summary>
    private void controlCalendar_ShownHoursChanged(object sender, EventArgs e)
    {
        UpdateWeekStartHour();
        Resize(null, EventArgs.Empty);
    }

    /// <summary>
    /// Does nothing until the parent has both a folder and events to show. Positions are computed
    /// before the multiday orders. When printing, the vertical position and the textbox are left
    /// untouched.
    /// </summary>
    public override void RefreshEvents()
    {
        //If setting this property at ControlCalendar runtime.
        if (ParentControl.Folder != null && ParentControl.EventsToShow != null)
        {
            SetEventRelativePositions();
            SetMultidayEventsOrders();

            if (paintOptions == null || !paintOptions.PaintToPrinter)
            {
                RefreshWeekMainVerticalPosition();

                if (Mode == UserMode.Editing)
                {
                    if (ParentControl.SelectedEvent != null)
                    {
                        LocateAndFillTextbox(ParentControl.SelectedEvent, false, false);
                    }
                }
                else if (Mode == UserMode.InitialEditing)
                {
                    // A temporary event is built from the selected range in the local time zone,
                    // with the default recurrence rule and the "new event" caption. Its reminder
                    // is the default of FolderNew, or -1 minute when FolderNew is null. The
                    // textbox is placed on this event.
                    IEvent selectedEvent = new EventComposer(null, RecurrenceRule.GetDefaultRecurrenceRule(ParentControl.SelectedDateStart, ParentControl.SelectedDateEnd),
                        DateTime.UtcNow, DateTime.SpecifyKind(ParentControl.SelectedDateStart, DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateStart, TimeZoneInfo.Local), TimeZoneInfo.Local,
                        DateTime.SpecifyKind(ParentControl.SelectedDateEnd, DateTimeKind.Unspecified), TimeZoneConvert.ConvertTimeToUtc(ParentControl.SelectedDateEnd, TimeZoneInfo.Local), TimeZoneInfo.Local,
                        ScheduleStatus.Confirmed, Resources.UI.Controls.controlCalendar_base.NewEvent, string.Empty, String.Empty, null,
                        null, null, string.Empty, null,
                        new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque, ParentControl.FolderNew?.DefaultReminderAdvance ?? TimeSpan.FromMinutes(-1),
                        default, default, default, TimeZoneInfo.Local, null);

                    LocateAndFillTextbox(selectedEvent, true, false);
                }
            }

            // Recomputed on every refresh, from the state at that time.
            skippingHourLabelRate = GetSkippingHourLabelRate(null);
        }
    }

    /// <summary>
    /// Replays the parent's current selection through SelectedDateChanged, so the visible portion
    /// is recalculated for it.
    /// </summary>
    public override void ForceVisiblePortionUpdate()
    {
        SelectedDateChanged(ParentControl.SelectedDateStart, ParentControl.SelectedDateEnd);
    }
}

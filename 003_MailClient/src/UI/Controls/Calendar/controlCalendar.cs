/*
 * Shows the events of a folder in a day/week layout or a month layout. It forwards painting,
 * mouse, keyboard, scroll, touch-gesture and drag input to whichever of its two view objects
 * matches the current view type. Changing the folder, the time filter or the visible days rebuilds
 * a live event view through UpdateFolderQuery. That rebuild moves the collection-change callbacks
 * to the new view and drops selected events the view no longer holds. The selection list, the
 * selected date range and the context-menu target live here and are shared by the views, the menu
 * handlers, clipboard, printing, move/copy and drag-and-drop. A background task loads weather
 * forecasts into a lock-guarded dictionary, and minute and midnight timers keep time-dependent
 * drawing current.
 */
#region Using

using Licensing.Zaltavex;

using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Gestures;
using MailClient.Common.UI.Themes.CalendarColors;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.OnlineMeeting;
using MailClient.Schedule.Recurrence;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Controls.Calendar.Automation;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.UI.Schedule.Recurrence;
using MailClient.Utils;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using CommonOperations = MailClient.UI.Schedule.CommonOperations;
using MessageBox = MailClient.Common.UI.MessageBox;
using Message = System.Windows.Forms.Message;

#endregion


namespace MailClient.UI.Controls.Calendar
{
    /// <summary>
    /// Implements IUIDispatcher so queued work runs on the UI thread inside a BeginUpdate/EndUpdate
    /// pair. It also implements the category and item-count interfaces, so shared menus and status
    /// displays can act on the selection and follow how many events are loaded.
    /// </summary>
    public class controlCalendar : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable, IItemsCountObserver, IControlWithPopup
    {
        #region Fields

        /// <summary>
        /// Grid granularity in minutes. ApplySettings loads it from CalendarGranularity, and
        /// setting GridHeight makes the active view recompute its layout.
        /// </summary>
        private int gridHeightInMinutes = 15;
        /// <summary>
        /// Number of hours the day/week grid shows at once. It is kept together with WeekStartHour
        /// so that the shown window ends no later than 24:00.
        /// </summary>
        private int shownHours = 8;
        /// <summary>
        /// Weeks shown in month view; the MonthViewWeeks setter also writes it back to settings at
        /// run time.
        /// </summary>
        private int monthViewWeeks = 5;

        /// <summary>
        /// Live view of the current folder's events over the visible intervals. UpdateFolderQuery
        /// disposes and replaces it on every rebuild, and moves the CollectionChanged handler from
        /// the old view to the new one.
        /// </summary>
        private ICollectionView<EventItem> cachedEvents;

        private readonly BalloonManager balloonManager; // Manager for displaying balloon tooltips about event details.

        /// <summary>
        /// Backing field for HandleShortcuts. When it is false, ProcessCmdKey skips the Delete,
        /// clipboard and select-all shortcuts, but category hotkeys still work.
        /// </summary>
        private bool handleShortcuts = true;

        /// <summary>
        /// Provider whose callbacks are currently attached. Keeping it lets the next rebuild, or
        /// Dispose, detach those callbacks even after baseFolder has been changed.
        /// </summary>
        private IViewProvider oldFolder;

        /// <summary>
        /// Folder that receives new events, pastes and drops. It is set independently of the
        /// displayed Folder.
        /// </summary>
        private Folder folderNew;

        /// <summary>
        /// Selected events with the most recently added first. Index 0 is what SelectedEvent
        /// returns, and the single-event commands act on it.
        /// </summary>
        private List<EventItem> selectedEvents;

        /// <summary>
        /// Non-null while a forecast fetch runs. RefreshWeather starts no second fetch until the
        /// task clears this field at its end.
        /// </summary>
        private Task weatherTask;

        /// <summary>
        /// Cancels the weather fetch in progress. A new source is made for each fetch, and Dispose
        /// cancels the current one.
        /// </summary>
        private CancellationTokenSource weatherTaskCancellation;

        /// <summary>
        /// Guards dayForecasts, weatherKey and weatherUnits, which the background weather task
        /// writes while the UI thread reads them.
        /// </summary>
        private readonly object weatherLocker = new object();

        /// <summary>
        /// Optional outer bound for the queried events. filterIntervals clips every visible
        /// interval to it, and null means no clipping.
        /// </summary>
        private TimeInterval timeRange;

        /// <summary>
        /// Turns mouse movement into drag callbacks, which DragRecognizer_Callback forwards to the
        /// active view's MouseDrag.
        /// </summary>
        private DragRecognizer dragRecognizer;

        /// <summary>
        /// Data object of a drag started by this control, set only while DoDragDrop runs. DragEnter
        /// compares it with the incoming data to tell an internal move from an external drop, and
        /// OnMouseLeave checks it for null.
        /// </summary>
        private object currentDragData;

        [DefaultValue(true)]
        public bool DisplayWeekHeaderTopLine { get; set; } = true;

        [DefaultValue(true)]
        public bool PaintSelection { get; set; } = true;

        [DefaultValue(true)]
        public bool DisplayVerticalLines { get; set; } = true;

        [DefaultValue(true)]
        public bool DisplayWeekHeader { get; set; } = true;

        [DefaultValue(true)]
        public bool DrawWeekHeaderBottomLine { get; set; } = true;

        /// <summary>
        /// Overwritten from settings by ApplyWeatherSettings; RefreshWeather does nothing while it
        /// is false.
        /// </summary>
        [DefaultValue(true)]
        public bool IsWeatherEnabled { get; set; } = true;

        /// <summary>
        /// Forecasts keyed by date. The weather task builds a fresh dictionary and swaps it in
        /// under weatherLocker.
        /// </summary>
        private Dictionary<DateOnly, Weather.Objects.WeatherForecastDayRecord> dayForecasts = new Dictionary<DateOnly, Weather.Objects.WeatherForecastDayRecord>();

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it safely while the
        /// weather task replaces the field.
        /// </summary>
        public Dictionary<DateOnly, Weather.Objects.WeatherForecastDayRecord> DayForecasts
        {
            get
            {
                lock (weatherLocker)
                {
                    return new Dictionary<DateOnly, Weather.Objects.WeatherForecastDayRecord>(dayForecasts);
                }
            }
        }
        /// <summary>
        /// Seven work-day flags. Index (k + 1) % 7 holds setting slot k + 1, so slots 1 to 6 land
        /// at indices 1 to 6 and slot 7 lands at index 0.
        /// </summary>
        public bool[] WorkDays { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether dragging on start/end day of multi day event should change event's start/end.
        /// When true, it's possible to end/start from the middle day of multi day event, otherwise only from start/end day are possible.
        /// False by default.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowMoveOnMultiDayMouseDownClickToStartDate
        {
            get
            {
                return allowMoveOnMultiDayMouseDownClickToStartDate;
            }
            set
            {
                if (value != allowMoveOnMultiDayMouseDownClickToStartDate)
                {
                    allowMoveOnMultiDayMouseDownClickToStartDate = value;
                }
            }
        }

        private bool allowMoveOnMultiDayMouseDownClickToStartDate = false;

        public event EventHandler SelectedDateChanged;

        public event EventHandler ShownHoursChanged;

        /// <summary>
        /// Handler type for ViewTypeChanged. The flag is true when the ActualViewType setter
        /// switches views, and false when SetVisibleDaysRange or ToggleVisibleDay switch between
        /// Day and Week directly.
        /// </summary>
        public delegate void DelegateViewTypeChanged(bool refreshvisibledays);

        public event DelegateViewTypeChanged ViewTypeChanged;

        public event EventHandler ShowWorkDaysChanged;

        public event EventHandler ShowUpcomingDaysChanged;

        /// <summary>
        /// Raised from cachedEvents_CollectionChanged with the items added to the cached view.
        /// </summary>
        public event EventHandler<ItemEventArgs<EventItem>> NewItems;

        /// <summary>
        /// Raised with the items removed from the cached view, after any selected one among them
        /// has cleared the selection.
        /// </summary>
        public event EventHandler<ItemEventArgs<EventItem>> RemoveItems;

        /// <summary>
        /// Raised for replace and move changes, carrying the new items.
        /// </summary>
        public event EventHandler<ItemEventArgs<EventItem>> RefreshItems;

        /// <summary>
        /// Raised after each rebuild of the event view. It is also raised, posted to the UI thread,
        /// for folder property changes other than the four ignored names.
        /// </summary>
        public event EventHandler FolderRefresh;

        /// <summary>
        /// Raised whenever visibleDays is refilled or a day is toggled.
        /// </summary>
        public event EventHandler VisibleDaysChanged;

        /// <summary>
        /// Carries -1 as the unread count and the number of cached events as the total, or 0 when
        /// there is no view.
        /// </summary>
        public event EventHandler<ItemsCountChangedEventArgs> ItemsCountChanged;

        /// <summary>
        /// Raised at the end of UpdateFolderQuery unless the caller passes raiseFolderChangedEvent
        /// as false.
        /// </summary>
        public event EventHandler FolderChanged;

        public event EventHandler<EventArgs> SelectedEventsChanged;

        [DefaultValue(false)]
        public bool RefreshCalendarDayViewAfterMidnight { get; set; }

        /// <summary>
        /// True only while the ActualViewType setter is switching views, including the listeners it
        /// calls during the switch.
        /// </summary>
        public bool ChangingView = false;

        /// <summary>
        /// Nesting depth of SelectedEventsBeginUpdate calls. While it is above zero, edits to the
        /// selected event only set pendingSelectedEventChanged instead of showing the saved popup.
        /// </summary>
        internal int beginUpdateCount = 0;

        /// <summary>
        /// Set by edits made during an update, so that SelectedEventsEndUpdate shows the saved
        /// popup once at the end.
        /// </summary>
        private bool pendingSelectedEventChanged = false;
        #endregion


        #region Own Properties

        /// <summary>
        /// Event under the pointer when the context menu was opened, or null for empty space. Menu
        /// handlers act on it directly or, through ActiveItems, on the selection that contains it.
        /// </summary>
        private EventItem contextMenuEvent;

        internal ToolTip ToolTip { get => toolTip; }

        internal ICollectionView<EventItem> CachedEvents
        {
            get
            {
                return cachedEvents;
            }
        }

        /// <summary>
        /// A list set by callers overrides the cached view. Setting null falls back to cachedEvents
        /// again.
        /// </summary>
        internal IList<EventItem> EventsToShow
        {
            get
            {
                return eventsToShow ?? (IList<EventItem>)cachedEvents;
            }
            set
            {
                eventsToShow = value;
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; } = false;

        /// <summary>
        /// Both view-option setters raise their event only on a real change, with a null sender.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowUpcomingDays
        {
            get
            {
                return showUpcomingDays;
            }
            set
            {
                if (value != showUpcomingDays)
                {
                    showUpcomingDays = value;
                    ShowUpcomingDaysChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowWorkDaysOnly
        {
            get
            {
                return showWorkDaysOnly;
            }
            set
            {
                if (value != showWorkDaysOnly)
                {
                    showWorkDaysOnly = value;
                    ShowWorkDaysChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Stores folder and interval together and rebuilds once, without BeginUpdate, only if
        /// either one differs from the current value.
        /// </summary>
        public void SetFolderAndInterval(Folder folder, TimeInterval interval)
        {
            if (timeRange != interval || baseFolder != folder)
            {
                timeRange = interval;
                baseFolder = folder;
                UpdateFolderQuery(this.activeView, false);
            }
        }

        /// <summary>
        /// Setting a provider detaches the old callbacks and rebuilds the event view through
        /// UpdateFolderQuery.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IViewProvider Folder
        {
            get { return this.baseFolder; }
            set
            {
                // Also rebuilds when the same provider is assigned again but reports a new
                // ViewVersionId. ViewProvider_ViewVersionIdChanged relies on this to force a
                // refresh.
                if (baseFolder != value || value != null && !Equals(value.ViewVersionId, viewVersionId))
                {
                    baseFolder = value;
                    viewVersionId = value?.ViewVersionId;
                    UpdateFolderQuery(this.activeView, false);
                }
            }
        }

        private IViewProvider baseFolder;

        /// <summary>
        /// Version id seen at the last assignment; comparing it with the provider's current id
        /// shows that the content changed.
        /// </summary>
        private object viewVersionId;

        /// <summary>
        /// Setting only repaints; unlike Folder, it does not rebuild the query.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Folder FolderNew
        {
            get { return this.folderNew; }
            set
            {
                folderNew = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Reading gives the first selected event or null. Writing replaces the whole selection
        /// with that one event, or clears it for null, and always raises SelectedEventsChanged.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EventItem SelectedEvent
        {
            get
            {
                if (selectedEvents.Count == 0)
                {
                    return null;
                }
                return selectedEvents[0];
            }
            set
            {
                selectedEvents.Clear();
                if (value != null)
                {
                    selectedEvents.Add(value);
                }
                Invalidate();
                OnSelectedEventsChanged(EventArgs.Empty);
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool DrawRoundRectangles
        {
            get { return drawRoundRectangles; }
            set { drawRoundRectangles = value; Invalidate(); }
        }

        public bool IsPaintingToPrinter
        {
            get { return this.activeView.IsPaintingToPrinter; }
        }

        protected virtual void OnSelectedEventsChanged(EventArgs e)
        {
            SelectedEventsChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Items a context-menu command should affect: empty when there is no menu target, the
        /// whole selection when the target is part of it, otherwise the target alone.
        /// </summary>
        private IEnumerable<EventItem> ActiveItems
        {
            get
            {
                if (contextMenuEvent == null)
                {
                    return Array.Empty<EventItem>();
                }

                if (SelectedEvents.Contains(contextMenuEvent))
                {
                    return SelectedEvents;
                }

                return new[] { contextMenuEvent };
            }
        }
        #endregion

        #region Folder query fields

        /// <summary>
        /// Override list for EventsToShow; null means the cached view is shown.
        /// </summary>
        private IList<EventItem> eventsToShow = null;

        bool drawRoundRectangles = false;

        #endregion

        /// <returns>all selected events</returns>
        public ICollection<EventItem> SelectedEvents
        {
            get
            {
                // Read-only wrapper over the live list, so it reflects later changes. Commands
                // that change events while iterating first copy it into a new list.
                return selectedEvents.AsReadOnly();
            }
        }

        /// <summary>
        /// Compares with Equals rather than by reference, so a different instance of an already
        /// selected event counts as selected.
        /// </summary>
        public bool SelectedEventsContainsItem(EventItem item)
        {
            foreach (EventItem eitem in this.selectedEvents)
            {
                if (eitem.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }

        #region Gestures
        private readonly WeekCalendarView weekCalendarView;
        private readonly MonthCalendarView monthCalendarView;
        /// <summary>
        /// Day and Week both use weekCalendarView; every other type uses monthCalendarView.
        /// </summary>
        private ViewType activeViewType;

        /// <summary>
        /// Size of GESTUREINFO, computed once in the constructor and written into cbSize before
        /// each GetGestureInfo call.
        /// </summary>
        private int gestureInfoSize;
        /// <summary>
        /// Previous gesture point in client coordinates. Each pan or zoom update measures from it
        /// and then replaces it.
        /// </summary>
        private Point gestureFirstPoint = new Point();
        private Point gestureSecondPoint = new Point();
        /// <summary>
        /// Zoom distance from the previous zoom message. The next message's distance divided by
        /// this value gives the scale step.
        /// </summary>
        private int gestureArguments;
        /// <summary>
        /// Keeps the low 32 bits of ullArguments, which is where the zoom distance is read from.
        /// </summary>
        private const long ULL_ARGUMENTS_BIT_MASK = 0x00000000ffffffff;
        private readonly int mouseWheelCode;
        /// <summary>
        /// True between a pan begin and its first update. The first update picks the pan direction
        /// and then clears the flag.
        /// </summary>
        private bool gestureJustStarted = false;
        /// <summary>
        /// Axis locked for the current pan. It becomes horizontal when the first move was wider
        /// than it was tall.
        /// </summary>
        private PanDirection currentPanDirection;

        /// <summary>
        /// Window messages that WndProc handles: the context menu, the gesture configuration
        /// request, gestures and touch.
        /// </summary>
        private const int WM_CONTEXTMENU = 0x007B;
        private const int WM_GESTURE = 0x0119;
        private const int WM_GESTURENOTIFY = 0x011A;
        private const int WM_TOUCH = 0x0240;

        /// <summary>
        /// Gesture ids found in GESTUREINFO.dwID.
        /// </summary>
        private const int GID_BEGIN = 1;
        private const int GID_END = 2;
        private const int GID_ZOOM = 3;
        private const int GID_PAN = 4;

        /// <summary>
        /// dwFlags values marking the first and the last message of a gesture.
        /// </summary>
        private const int GF_BEGIN = 1;
        private const int GF_END = 4;

        /// <summary>
        /// Bits for GESTURECONFIG.dwWant that request zoom and several pan variants, including
        /// single-finger panning on each axis, gutter and inertia.
        /// </summary>
        private const int GC_ZOOM = 0x00000001;
        private const int GC_PAN = 0x00000001;
        private const int GC_PAN_WITH_SINGLE_FINGER_VERTICALLY = 0x00000002;
        private const int GC_PAN_WITH_SINGLE_FINGER_HORIZONTALLY = 0x00000004;
        private const int GC_PAN_WITH_GUTTER = 0x00000008;
        private const int GC_PAN_WITH_INERTIA = 0x00000010;

        /// <summary>
        /// Days shown by the week view. ToggleVisibleDay keeps it in ascending order, and the
        /// constructor replaces it with a new list.
        /// </summary>
        private readonly List<DateTime> visibleDays = new List<DateTime>();

        /// <summary>
        /// Backing fields; changing either preview flag rebuilds the folder query.
        /// </summary>
        private bool showWorkDaysOnly = false;
        private bool showUpcomingDays = false;
        bool previewEventsFromNextTimePeriod = false;
        bool previewEventsFromPreviousTimePeriod = false;

        /// <summary>
        /// Only the time of day is used. The date part comes from the constructor defaults or from
        /// ParseExact of the settings.
        /// </summary>
        private DateTime workTimeStart;

        private DateTime workTimeEnd;

        /// <summary>
        /// Location key of the last loaded forecast. Null makes ApplyWeatherSettings treat the
        /// location as changed and fetch again.
        /// </summary>
        private string weatherKey;

        /// <summary>
        /// Unit letter, C or F, of the cached forecasts. Null forces a refresh.
        /// </summary>
        private string weatherUnits;
        #endregion

        #region SelectedDate Properties
        /// <summary>
        /// Selected range, written only by SetSelectedDateInternal and ToggleVisibleDay. The public
        /// setters hand new values to the active view instead of storing them.
        /// </summary>
        private DateTime selectedDateStart;
        private DateTime selectedDateEnd;

        /// <summary>
        /// Lets other controls reuse the arrow and Apps key handling of ProcessDialogKey.
        /// </summary>
        public bool ProcessDialogKeyExternal(Keys keyData)
        {
            return ProcessDialogKey(keyData);
        }

        #endregion

        /// <summary>
        /// Set by ApplySettings from CalendarFirstDayOfWeek.
        /// </summary>
        public DayOfWeek WeekFirstDayOfWeek { get; private set; }

        /// <summary>
        /// In day and week view the selected date is returned as it is. In other views the current
        /// time of day is added: a selected day at 00:00 read at 14:20 yields that day at 14:20.
        /// </summary>
        public DateTime SelectedDateNew
        {
            get
            {
                if (this.activeViewType == ViewType.Week || this.activeViewType == ViewType.Day)
                {
                    return SelectedDate;
                }
                else
                {
                    return SelectedDate + DateTime.Now.TimeOfDay;
                }
            }
        }

        #region Attributes
        /// <summary>
        /// The setter does not store the value itself. It hands the active view a range whose start
        /// and end both equal the value, then repaints.
        /// </summary>
        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectedDate
        {
            get { return this.selectedDateStart; }
            set
            {
                this.activeView.SelectedDateChanged(value, value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Changes only the start, keeping the current end, through the active view.
        /// </summary>
        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectedDateStart
        {
            get { return this.selectedDateStart; }
            set
            {
                if (this.selectedDateStart != value)
                {
                    this.activeView.SelectedDateChanged(value, this.selectedDateEnd);
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectedDateEnd
        {
            get { return this.selectedDateEnd; }
            set
            {
                if (this.selectedDateEnd != value && this.selectedDateEnd >= this.selectedDateStart)
                {
                    this.activeView.SelectedDateChanged(this.selectedDateStart, value);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Stored in the week view. The setter repaints at once unless that view is in the middle
        /// of an update.
        /// </summary>
        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeSpan WeekStartHour
        {
            get { return this.weekCalendarView.WeekStartHour; }
            set
            {
                this.weekCalendarView.WeekStartHour = value;
                if (!this.weekCalendarView.Updating)
                {
                    this.Refresh();
                }
            }
        }

        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime WorkTimeStart
        {
            get { return this.workTimeStart; }
            set
            {
                this.workTimeStart = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime WorkTimeEnd
        {
            get { return this.workTimeEnd; }
            set
            {
                this.workTimeEnd = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DateTime> VisibleDays
        {
            get { return this.visibleDays; }
        }

        /// <summary>
        /// First and last dates of the current layout, taken from the week view for day/week and
        /// from the month view otherwise.
        /// </summary>
        public DateTime VisiblePartStart
        {
            get
            {
                if (this.activeViewType == ViewType.Week || this.activeViewType == ViewType.Day)
                {
                    return this.weekCalendarView.WeekStartDate;
                }
                else
                {
                    return this.monthCalendarView.MonthStartDate;
                }
            }
        }

        public DateTime VisiblePartEnd
        {
            get
            {
                if (this.activeViewType == ViewType.Week || this.activeViewType == ViewType.Day)
                {
                    return this.weekCalendarView.WeekEndDate;
                }
                else
                {
                    return this.monthCalendarView.MonthEndDate;
                }
            }
        }

        /// <summary>
        /// Switching view type resets accessibility, turns off upcoming days outside week view,
        /// reapplies settings and moves the selected range to the new view before listeners hear of
        /// the change.
        /// </summary>
        public ViewType ActualViewType
        {
            get { return this.activeViewType; }
            set
            {
                if (this.activeViewType != value)
                {
                    // The old type decides below how the selected date carries over to the new
                    // view.
                    ViewType oldViewType = this.activeViewType;
                    this.ChangingView = true;
                    this.activeViewType = value;

                    // Only with a created handle, calls UiaReturnRawElementProvider with empty
                    // arguments before the switch. GetUIAutomationProvider returns a different
                    // provider for day/week than for month.
                    if (this.IsHandleCreated)
                    {
                        WinApi.Win32.UiaReturnRawElementProvider(this.Handle, IntPtr.Zero, IntPtr.Zero, null);
                    }

                    // Upcoming days belong to week view, so leaving it turns the option off, which
                    // raises ShowUpcomingDaysChanged.
                    if (value != ViewType.Week)
                    {
                        this.ShowUpcomingDays = false;
                    }

                    // Settings are reapplied and touch scrolling is stopped before listeners and
                    // the new view see the change.
                    ApplySettings();
                    this.timerTouchScroll.Stop();
                    this.ViewTypeChanged?.Invoke(true);

                    // Coming from month view, WeekStartHour is added to the selected start. For
                    // example 00:00 plus 08:00 gives 08:00, so the day/week view opens at its
                    // first shown hour.
                    if (oldViewType == ViewType.Month)
                    {
                        this.SelectedDate = this.selectedDateStart + this.weekCalendarView.WeekStartHour;
                    }
                    else
                    {
                        // Otherwise the existing range is handed unchanged to the newly active
                        // view.
                        this.activeView.SelectedDateChanged(this.SelectedDateStart, this.SelectedDateEnd);
                    }

                    // Activation, the minute-timer interval and SelectedDateChanged follow, and
                    // ChangingView stays true until all of them have run.
                    this.activeView.Activated();
                    this.SetMinuteTimer();
                    this.SelectedDateChanged?.Invoke(this, EventArgs.Empty);
                    this.ChangingView = false;
                }
            }
        }

        /// <summary>
        /// Day and Week share weekCalendarView, and every other type selects monthCalendarView.
        /// Until the constructor has created both views, this returns null.
        /// </summary>
        private CalendarView activeView
        {
            get
            {
                if (this.activeViewType == ViewType.Day || this.activeViewType == ViewType.Week)
                {
                    return this.weekCalendarView;
                }

                return this.monthCalendarView;
            }
        }

        public WeekCalendarView WeekView
        {
            get { return this.weekCalendarView; }
        }

        public MonthCalendarView MonthView
        {
            get { return this.monthCalendarView; }
        }

        [Browsable(false)]
        public BalloonManager BalloonManager
        {
            get { return this.balloonManager; }
        }

        /// <summary>
        /// Each real change of either preview flag rebuilds the folder query with BeginUpdate.
        /// </summary>
        [DefaultValue(false)]
        public bool PreviewEventsFromNextTimePeriod
        {
            get { return previewEventsFromNextTimePeriod; }
            set
            {
                if (previewEventsFromNextTimePeriod != value)
                {
                    previewEventsFromNextTimePeriod = value;
                    this.UpdateFolderQuery();
                }
            }
        }

        [DefaultValue(false)]
        public bool PreviewEventsFromPreviousTimePeriod
        {
            get { return previewEventsFromPreviousTimePeriod; }
            set
            {
                if (previewEventsFromPreviousTimePeriod != value)
                {
                    previewEventsFromPreviousTimePeriod = value;
                    this.UpdateFolderQuery();
                }
            }
        }


        /// <summary>
        /// Defaults to system colors. Setting new colors also copies their background into
        /// BackColor and repaints.
        /// </summary>
        private ICalendarColors calendarColors = new SystemCalendarColors();

        /// <summary>
        /// Colors used for calendar styles.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICalendarColors CalendarColors
        {
            get => calendarColors;
            set
            {
                calendarColors = value;
                BackColor = value.Background;
                Invalidate();
            }
        }

        /// <summary>
        /// The setter does no validation. It calls the active view's Resize handler so the grid is
        /// recomputed with the new granularity.
        /// </summary>
        [DefaultValue(15)]
        public int GridHeight
        {
            get { return this.gridHeightInMinutes; }
            set
            {
                this.gridHeightInMinutes = value;
                this.activeView.Resize(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tells the month view the new week count and, outside design mode, writes the value back
        /// to settings.
        /// </summary>
        [DefaultValue(5)]
        public int MonthViewWeeks
        {
            get { return this.monthViewWeeks; }
            set
            {
                this.monthViewWeeks = value;
                this.monthCalendarView.NumberOfWeeksChanged();
                if (!UIUtils.DesignMode)
                {
                    Program.Settings.CalendarMonthViewWeeks = value;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// A value below 1, or one equal to the current value, is ignored.
        /// </summary>
        [DefaultValue(8)]
        public int ShownHours
        {
            get { return this.shownHours; }
            set
            {
                if (value >= 1 && shownHours <= 24 && value != shownHours)
                {
                    this.shownHours = value;
                    // Keeps the shown window within one day. With WeekStartHour 18:00 and 8 shown
                    // hours, 18 + 8 = 26 > 24, so the start moves to 24 - 8 = 16:00.
                    if (this.WeekStartHour.Hours + this.shownHours > 24)
                    {
                        this.WeekStartHour = new TimeSpan(24 - this.shownHours, 0, 0);
                    }

                    // The minute-timer interval depends on ShownHours, so it is recomputed here.
                    this.SetMinuteTimer();

                    this.ShownHoursChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Both balloon properties pass straight through to BalloonManager.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowBalloons
        {
            get => balloonManager.ShowBalloons;
            set => balloonManager.ShowBalloons = value;
        }

        /// <summary>
        /// Read from the current culture in the constructor and read again when the system locale
        /// changes.
        /// </summary>
        [DefaultValue(false)]
        public bool Use12HoursMode { get; private set; }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int BalloonsShowInterval
        {
            get => balloonManager.ShowInterval;
            set => balloonManager.ShowInterval = value;
        }

        /// <summary>
        /// Set only through SetFolderAndInterval, and used as the clipping filter in
        /// UpdateFolderQuery.
        /// </summary>
        public TimeInterval TimeRange
        {
            get { return timeRange; }
        }

        /// <summary>
        /// Repaints only when the value changes. ApplySettings sets it from the color-source
        /// setting.
        /// </summary>
        [DefaultValue(false)]
        public bool UseCategoryColors { get => useCategoryColors; set { if (useCategoryColors != value) { useCategoryColors = value; Invalidate(); } } }

        bool useCategoryColors = false;

        /// <summary>
        /// The setter asks the week view to recompute its start hour; the ?. covers a call before
        /// that view exists.
        /// </summary>
        [DefaultValue(false)]
        public bool KeepScrolledOnCurrentTime { get => keepScrolledOnCurrentTime; set { keepScrolledOnCurrentTime = value; weekCalendarView?.UpdateWeekStartHour(); } }

        bool keepScrolledOnCurrentTime = false;
        #endregion

        #region Construction/Initialisation

        /// <summary>
        /// BalloonManager is created before InitializeComponent, and the two views are created
        /// after it because they take textBoxEdit and scrollBar. SelectedDate is set only once both
        /// views exist, because its setter goes through activeView.
        /// </summary>
        public controlCalendar()
        {
            balloonManager = new BalloonManager(this);
            InitializeComponent();

            this.menuItem_Context_Accepted.ImageList = MultiResImageResources.Tick;
            this.menuItem_Context_Declined.ImageList = Common.UI.ImageResources.Cross;
            this.menuItem_Context_Tentative.ImageList = MultiResImageResources.Tentative;
            this.menuItem_Context_Completed.ImageList = MultiResImageResources.Completed;
            this.menuItem_Context_InProgress.ImageList = MultiResImageResources.Inprogress;
            this.menuItem_Context_JoinOnlineMeeting.ImageList = MultiResImageResources.OnlineMeeting;
            this.menuItem_Context_ChangeToOnlineMeeting.ImageList = MultiResImageResources.OnlineMeeting;
            this.menuItem_Context_Reminder.ImageList = MultiResImageResources.Reminder;
            this.menuItem_Context_Print.ImageList = MultiResImageResources.Print;
            this.menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            this.menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            this.menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
            this.menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
            this.menuItem_Context_Preferences.ImageList = MultiResImageResources.Customize;
            this.menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
            this.menuItem_Context_Open.ImageList = MultiResImageResources.Open;


            // Pins the scrollbar to the right edge of the client area.
            this.scrollBar.Left = this.ClientSize.Width - this.scrollBar.Size.Width;


            // Selectable lets the control take focus for keyboard input, and double buffering
            // avoids flicker while the views repaint.
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.visibleDays = new List<DateTime>();
            this.selectedEvents = new List<EventItem>();
            // Seven work-day flags, filled right after by RefreshWorkDaysSettings.
            this.WorkDays = new bool[7];
            // Defaults of 08:00 and 16:30 with a fixed date; only the time part matters, and
            // ApplySettings replaces both from settings.
            this.workTimeStart = new DateTime(1900, 1, 1, 8, 0, 0);
            this.workTimeEnd = new DateTime(1900, 1, 1, 16, 30, 0);

            this.Use12HoursMode = DateTimeUtils.IsUsing12HourFormat;

            this.drawRoundRectangles = false;
            this.RefreshWorkDaysSettings();

            this.weekCalendarView = new WeekCalendarView(this, textBoxEdit, scrollBar);
            this.monthCalendarView = new MonthCalendarView(this, textBoxEdit, scrollBar);

            // Week view is the starting layout.
            this.activeViewType = ViewType.Week;

            // MouseWheel is not among the events wired by InitializeComponent, so it is hooked
            // here.
            this.MouseWheel += new MouseEventHandler(controlCalendar_MouseWheel);

            // SystemEvents and the CultureChanger singleton outlive this control, so Dispose
            // unsubscribes these three handlers again.
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;
            CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;
            SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;

            // Starts on the current moment, routed through the week view.
            this.SelectedDate = DateTime.Now;

            // Wires the category submenu to this control as its ICategoryGroupEditable source for
            // event items.
            menuItem_Context_Tag.SetCategoryGroup(this, ItemType.Event, true);

            setupGestureStructSizes();

            dragRecognizer = new DragRecognizer(this, DragRecognizer_Callback);

            mouseWheelCode = 0x20a;

            // Fills the reminder submenu. Its items are later matched by a TimeSpan stored in
            // their Tag.
            UIUtils.CreateReminderContextMenu(menuItem_Context_Reminder);

            // Only outside design mode, wires the move and copy history submenus. Each choice
            // calls MoveToFolder or CopyToFolder with the chosen folder.
            if (!UIUtils.DesignMode)
            {
                Program.MoveToFolderHistory.SetupMenuItemEvents(
                    this.menuItem_Context_MoveToFolder,
                    FolderType.Calendar,
                    f => this.MoveToFolder(f));

                Program.CopyToFolderHistory.SetupMenuItemEvents(
                    this.menuItem_Context_CopyToFolder,
                    FolderType.Calendar,
                    f => this.CopyToFolder(f));
            }
        }

        /// <summary>
        /// Shows the transient popup message; undo is passed through to the popup, as EventDeleted
        /// does.
        /// </summary>
        public void RunAnimation(string text, bool undo = false)
        {
            eventSavedPopup.RunAnimation(text, undo);
        }

        public void RunAnimation(ControlAnimatedPopUp.AnimationSetup setup)
        {
            eventSavedPopup.RunAnimation(setup);
        }

        /// <summary>
        /// Once loaded, both views are scaled and the title placeholder is set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            weekCalendarView.Scale();
            monthCalendarView.Scale();
            setTextBox();
        }

        /// <summary>
        /// On a culture switch, the reminder submenu is cleared and rebuilt so its texts follow the
        /// new culture. The active view and the placeholder are refreshed as well.
        /// </summary>
        private void CultureChanger_CultureChanged(object sender, EventArgs e)
        {
            this.menuItem_Context_Reminder.DropDownItems.Clear();

            UIUtils.CreateReminderContextMenu(menuItem_Context_Reminder);

            this.activeView.AfterCultureChanged();
            this.textBoxEdit.PlaceholderText = Resources.UI.Controls.controlCalendar_base.EnterTitle;
        }

        /// <summary>
        /// Weather settings are rechecked each time the control becomes visible. This also retries
        /// a fetch that RefreshWeather skipped while the control was hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!UIUtils.DesignMode && Visible)
            {
                this.ApplyWeatherSettings();
            }
        }

        #region Various event handlers
        /// <summary>
        /// Focus rectangles are never drawn.
        /// </summary>
        protected override bool ShowFocusCues => false;

        /// <summary>
        /// Drag gestures detected by dragRecognizer go to the active view.
        /// </summary>
        protected void DragRecognizer_Callback(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.activeView.MouseDrag(sender, e);
        }

        private void controlCalendar_MouseWheel(object sender, MouseEventArgs e)
        {
            this.activeView.MouseWheel(sender, e);
        }
        #endregion

        /// <summary>
        /// A font change refreshes the placeholder and the fonts of both views, not just the active
        /// one.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.setTextBox();
            this.weekCalendarView.RefreshFonts(false);
            this.monthCalendarView.RefreshFonts(false);
        }

        /// <summary>
        /// Keeps the scrollbar background the same as the control's.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.scrollBar.BackColor = this.BackColor;
        }

        private void setTextBox()
        {
            this.textBoxEdit.PlaceholderText = Resources.UI.Controls.controlCalendar_base.EnterTitle;
        }

        /// <summary>
        /// Unhooks the static and singleton events, disposes both views, detaches the folder
        /// callbacks, and disposes the event view and the weather cancellation source.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                balloonManager.Dispose();
                SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
                CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
                SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;
                this.weekCalendarView.Dispose();
                this.monthCalendarView.Dispose();
                if (this.oldFolder != null)
                {
                    DetachCallbacks(this.oldFolder);
                }

                this.cachedEvents?.Dispose();
                this.weatherTaskCancellation?.CancelSafelyAndDispose();
                this.weatherTaskCancellation = null;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// After a clock change, the midnight timer is stopped at once. On the UI thread the
        /// culture cache is cleared, events are resorted, the view is refreshed and the timer is
        /// aimed at the new midnight.
        /// </summary>
        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            timerMidnight.Stop();

            this.SafeInvoke(() =>
            {
                Thread.CurrentThread.CurrentCulture.ClearCachedData();
                cachedEvents?.Resort();
                RefreshCalendar();
                StartMidnightTimer();
            });
        }

        /// <summary>
        /// A locale change may switch between 12- and 24-hour display, so the format is read again
        /// before refreshing.
        /// </summary>
        protected void SystemEvents_LocaleChanged(object sender, EventArgs e)
        {
            this.Use12HoursMode = DateTimeUtils.IsUsing12HourFormat;
            this.RefreshCalendar();
        }
        #endregion

        #region Generic event handlers
        /// <summary>
        /// Hooks the parent form's Deactivate, so the view gets a Leave call when the window loses
        /// activation, and loads the balloon settings.
        /// </summary>
        private void controlCalendar_Load(object sender, EventArgs e)
        {
            if (!UIUtils.DesignMode)
            {
                if (this.ParentForm != null)
                {
                    this.ParentForm.Deactivate += this.ParentForm_Deactivate;
                }

                balloonManager.ShowBalloons = Program.Settings.CalendarShowBalloons;
                balloonManager.ShowInterval = Program.Settings.CalendarShowBalloonInterval;
            }
        }

        /// <summary>
        /// Arrow keys and the Apps key would normally serve dialog navigation. Here they go to the
        /// active view as KeyDown, modifiers included, and are reported handled.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (((keyData & Keys.KeyCode) == Keys.Left) || ((keyData & Keys.KeyCode) == Keys.Right) || ((keyData & Keys.KeyCode) == Keys.Up) || ((keyData & Keys.KeyCode) == Keys.Down) || ((keyData & Keys.KeyCode) == Keys.Apps))
            {
                this.activeView.KeyDown(null, new KeyEventArgs(keyData));
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The view fields stay null until the constructor creates them after InitializeComponent,
        /// hence the ?. here. An open balloon is hidden because its placement no longer matches the
        /// new size.
        /// </summary>
        private void controlCalendar_Resize(object sender, EventArgs e)
        {
            this.activeView?.Resize(sender, e);
            if (balloonManager.IsBalloonShown)
            {
                balloonManager.HideBalloon();
            }
        }

        /// <summary>
        /// Painting, scrolling and mouse input are each forwarded to whichever view is active.
        /// </summary>
        private void controlCalendar_Paint(object sender, PaintEventArgs e)
        {
            this.activeView.Paint(sender, e);
        }

        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.activeView.Scroll(sender, e);
        }

        private void controlCalendar_MouseDown(object sender, MouseEventArgs e)
        {
            this.activeView.MouseDown(sender, e);
        }

        /// <summary>
        /// Last location passed to the view. It starts outside the control, so the first real move
        /// always passes.
        /// </summary>
        Point lastMouseMoveLocation = new Point(-1, -1);

        /// <summary>
        /// MouseMove events at an unchanged point are dropped, so the view sees only real movement.
        /// On macOS, drag-over positions also arrive here.
        /// </summary>
        private void controlCalendar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Location != lastMouseMoveLocation)
            {
                this.activeView.MouseMove(null, e);
                lastMouseMoveLocation = e.Location;
            }
        }

        private void controlCalendar_MouseUp(object sender, MouseEventArgs e)
        {
            this.activeView.MouseUp(sender, e);
        }

        private void controlCalendar_KeyDown(object sender, KeyEventArgs e)
        {
            this.activeView.KeyDown(sender, e);
        }

        /// <summary>
        /// Public entry so other controls can forward key presses to the active view.
        /// </summary>
        public void ProcessKeyDown(object sender, KeyEventArgs e)
        {
            this.activeView.KeyDown(sender, e);
        }

        private void controlCalendar_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.activeView.MouseDoubleClick(sender, e);
        }

        private void textBoxEdit_KeyDown(object sender, KeyEventArgs e)
        {
            this.activeView.TextBoxKeyDown(sender, e);
        }

        /// <summary>
        /// Marks every key as an input key, so arrows, Tab and Enter reach the text box's own
        /// KeyDown instead of being used for dialog navigation.
        /// </summary>
        private void TextBoxEdit_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = true;
        }

        private void controlCalendar_Enter(object sender, EventArgs e)
        {

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Opens all selected events through the shared helper, passing a copy of the selection.
        /// </summary>
        public void Open()
        {
            UIUtils.OpenMultipleItems<EventItem>(this.ParentForm, new List<EventItem>(this.selectedEvents), null, null);
        }

        /// <summary>
        /// Makes the active view recompute its visible portion, then announces a date change so
        /// listeners resync.
        /// </summary>
        public void ForceVisiblePortionUpdate()
        {
            this.activeView.ForceVisiblePortionUpdate();
            SelectedDateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the calendar settings into properties. Each setter triggers its own relayout or
        /// repaint, and the active view's visible portion is refreshed once at the end.
        /// </summary>
        public void ApplySettings()
        {
            MonthViewWeeks = Program.Settings.CalendarMonthViewWeeks;

            GridHeight = Program.Settings.CalendarGranularity;

            RefreshWorkDaysSettings();


            ShowBalloons = Program.Settings.CalendarShowBalloons;
            BalloonsShowInterval = Program.Settings.CalendarShowBalloonInterval;


            // Setting value plus one, with 7 wrapped to 0: a stored 0 gives DayOfWeek 1 (Monday),
            // and a stored 6 gives 7, wrapped to 0 (Sunday).
            var firstDayOfWeek = Program.Settings.CalendarFirstDayOfWeek + 1;
            DayOfWeek newWeekFirstDayOfWeek = (DayOfWeek)(firstDayOfWeek == 7 ? 0 : firstDayOfWeek);

            // Only a real change makes the month view recompute its start date.
            if (newWeekFirstDayOfWeek != WeekFirstDayOfWeek)
            {
                WeekFirstDayOfWeek = newWeekFirstDayOfWeek;

                monthCalendarView.UpdateMonthStartDateAsFullMonth(false, false);
            }

            // The default color source depends on a branding feature flag; a stored setting takes
            // precedence over it.
            string defaultSource;
            if ((BrandingUtils.Features & ApplicationFeatures.UsePrimarilyColorOfCalendar) != 0)
            {
                defaultSource = "CalendarThenCategory";
            }
            else
            {
                defaultSource = "CategoryThenCalendar";
            }

            var source = Program.Settings.GetCalendarSourceOfColor(defaultSource);

            if (source == "CategoryThenCalendar")
            {
                UseCategoryColors = true;
            }
            else if (source == "CalendarOnly")
            {
                UseCategoryColors = false;
            }
            else
            {
                // Any other source uses category colors only when the folder is an aggregated
                // provider of exactly one folder.
                UseCategoryColors = Folder is AggregatedViewProvider aggregatedProvider && aggregatedProvider.AggregatedFolders.Count() == 1;
            }

            // A parse or conversion failure anywhere in this block skips its remaining steps and
            // leaves the earlier values in place.
            try
            {
                var showRange = Program.Settings.CalendarShowRange;
                // Accepts times such as 8:00 or 16:30. ParseExact fills in today's date, which is
                // not used.
                var _workTimeStart = DateTime.ParseExact(Program.Settings.WorkDayStart, "H:mm",
                    System.Globalization.CultureInfo.InvariantCulture);
                var _workTimeEnd = DateTime.ParseExact(Program.Settings.WorkDayEnd, "H:mm",
                    System.Globalization.CultureInfo.InvariantCulture);
                WorkTimeStart = _workTimeStart;
                WorkTimeEnd = _workTimeEnd;

                // Work-day mode shows whole hours covering the workday and starts at its first
                // hour. For 08:00 to 16:30 the span is 8 h 30 min, which is rounded up to 9 shown
                // hours starting at 08:00.
                if (showRange == "Work Day Hours")
                {
                    var _shownHours = _workTimeEnd - _workTimeStart;
                    int hours = _shownHours.Hours;
                    if (_shownHours.Minutes > 0)
                        hours++;
                    if (hours >= 1)
                        ShownHours = Convert.ToInt32(hours);

                    // Time of day of the workday start, found by subtracting midnight of the same
                    // date.
                    WeekStartHour = _workTimeStart -
                                    new DateTime(_workTimeStart.Year, _workTimeStart.Month, _workTimeStart.Day, 0, 0,
                                        0);
                }
                else
                {
                    // Otherwise the setting holds the hour count as text; text that is not a
                    // number throws and ends the block.
                    ShownHours = Convert.ToInt32(showRange);
                }
            }
            catch
            { }

            // Refreshes the visible portion once, after all the settings above have changed.
            activeView?.ForceVisiblePortionUpdate();
        }

        /// <summary>
        /// Fetches again only when weather was just switched on, when the stored location differs
        /// from the last loaded one (or none was loaded), or when the preferred temperature unit
        /// changed.
        /// </summary>
        public void ApplyWeatherSettings()
        {

            bool wasWeatherEnabled = this.IsWeatherEnabled;
            this.IsWeatherEnabled = Program.Settings.GetEnableWeather(IsWeatherEnabled);
            bool enabledNow = wasWeatherEnabled != this.IsWeatherEnabled && this.IsWeatherEnabled;
            bool locationChanged = this.weatherKey == null || this.weatherKey != Program.WeatherProvider.GetStoredWeatherLocation()?.Key;

            // Without an explicit setting, the current region's metric flag decides whether
            // Celsius is used.
            if (!Program.Settings.TryGetUseCelsiusWeatherFormat(out bool useCelsiusTemperature))
            {
                useCelsiusTemperature = RegionInfo.CurrentRegion.IsMetric;
            }

            string unitsToBeUsed = useCelsiusTemperature ? "C" : "F";
            bool unitsChanged = this.weatherUnits == null || this.weatherUnits != unitsToBeUsed;

            if (enabledNow || locationChanged || unitsChanged)
            {
                RefreshWeather();
            }
        }

        /// <summary>
        /// Starts at most one background fetch, and only while weather is enabled.
        /// </summary>
        public void RefreshWeather()
        {

            if (this.IsWeatherEnabled && this.weatherTask == null)
            {
                // While hidden, nothing is fetched. Clearing weatherKey makes the
                // ApplyWeatherSettings call that runs on becoming visible see a changed location
                // and fetch.
                if (!this.Visible)
                {
                    this.weatherKey = null;
                    return;
                }

                // Any previous token source is cancelled and disposed before a new one is made for
                // this fetch.
                this.weatherTaskCancellation?.CancelSafelyAndDispose();
                this.weatherTaskCancellation = new CancellationTokenSource();

                this.weatherTask = Task.Run(() =>
                {
                    // Blocks the worker thread on the asynchronous call. Without the weather
                    // feature nothing is fetched, and the cache stays as it was.
                    Weather.Objects.WeatherForecastDto forecastDto = BrandingUtils.Features.HasFlag(ApplicationFeatures.Weather)
                        ? Program.WeatherProvider.GetWeatherAsync(weatherTaskCancellation.Token).ConfigureAwait(false).GetAwaiter().GetResult()
                        : null;

                    // The unit preference is read again on the worker, so a change made since
                    // ApplyWeatherSettings is honored.
                    if (!Program.Settings.TryGetUseCelsiusWeatherFormat(out bool useCelsiusTemperature))
                    {
                        useCelsiusTemperature = RegionInfo.CurrentRegion.IsMetric;
                    }

                    if (forecastDto != null)
                    {
                        // Location, units and forecasts are updated together under the lock, so
                        // the DayForecasts getter never copies a half-built dictionary.
                        lock (this.weatherLocker)
                        {
                            this.weatherKey = Program.WeatherProvider.GetStoredWeatherLocation()?.Key;
                            this.weatherUnits = forecastDto.Units.Temperature;
                            // A fresh dictionary replaces the old one, so days missing from the
                            // new forecast disappear.
                            this.dayForecasts = new Dictionary<DateOnly, Weather.Objects.WeatherForecastDayRecord>();
                            foreach (Weather.Objects.WeatherForecastDayRecord value in forecastDto.Forecast)
                            {
                                this.dayForecasts.Add(value.Date, value);
                                // If the provider returns Fahrenheit but Celsius is wanted, the
                                // day and night minimum and maximum are converted and the stored
                                // unit becomes C. The branch below does the reverse, converting to
                                // Fahrenheit.
                                if (useCelsiusTemperature && forecastDto.Units.Temperature == "F")
                                {
                                    this.weatherUnits = "C";
                                    // The records are replaced, not modified: with-expressions
                                    // build converted copies, which are stored back under the same
                                    // date.
                                    this.dayForecasts[value.Date] = this.dayForecasts[value.Date] with
                                    {
                                        Day = this.dayForecasts[value.Date].Day with
                                        {
                                            TemperatureMin = Weather.Common.ConvertToCelsius(this.dayForecasts[value.Date].Day.TemperatureMin),
                                            TemperatureMax = Weather.Common.ConvertToCelsius(this.dayForecasts[value.Date].Day.TemperatureMax)
                                        },
                                        Night = this.dayForecasts[value.Date].Night with
                                        {
                                            TemperatureMin = Weather.Common.ConvertToCelsius(this.dayForecasts[value.Date].Night.TemperatureMin),
                                            TemperatureMax = Weather.Common.ConvertToCelsius(this.dayForecasts[value.Date].Night.TemperatureMax)
                                        }
                                    };
                                }

                                else if (!useCelsiusTemperature && forecastDto.Units.Temperature == "C")
                                {
                                    this.weatherUnits = "F";
                                    this.dayForecasts[value.Date] = this.dayForecasts[value.Date] with
                                    {
                                        Day = this.dayForecasts[value.Date].Day with
                                        {
                                            TemperatureMin = Weather.Common.ConvertToFahrenheit(this.dayForecasts[value.Date].Day.TemperatureMin),
                                            TemperatureMax = Weather.Common.ConvertToFahrenheit(this.dayForecasts[value.Date].Day.TemperatureMax)
                                        },
                                        Night = this.dayForecasts[value.Date].Night with
                                        {
                                            TemperatureMin = Weather.Common.ConvertToFahrenheit(this.dayForecasts[value.Date].Night.TemperatureMin),
                                            TemperatureMax = Weather.Common.ConvertToFahrenheit(this.dayForecasts[value.Date].Night.TemperatureMax)
                                        }
                                    };
                                }
                            }

                        }
                        // The repaint is posted to the UI thread and skipped if the control was
                        // hidden in the meantime.
                        Marshalling.SafeBeginInvoke(this, () =>
                        {
                            if (this.Visible)
                            {
                                this.Invalidate();
                            }
                        });
                    }

                    // Clearing the task lets the next RefreshWeather start a new fetch; it is
                    // cleared whether or not a forecast arrived.
                    this.weatherTask = null;

                });
            }
        }

        #region Various Functions
        /// <summary>
        /// Fills visibleDays with every midnight from start's date through end inclusive. For
        /// example, start Monday 10:00 and end Wednesday 00:00 give Monday, Tuesday and Wednesday.
        /// One day switches to Day view and several switch to Week view.
        /// </summary>
        public void SetVisibleDaysRange(DateTime start, DateTime end)
        {
            this.visibleDays.Clear();
            for (DateTime j = new DateTime(start.Year, start.Month, start.Day); j <= end; j += new TimeSpan(1, 0, 0, 0))
            {
                this.visibleDays.Add(j);
            }

            // The view type field is set directly, skipping the ActualViewType setter and its side
            // effects; listeners are called with false.
            if (this.visibleDays.Count == 1 && this.activeViewType != ViewType.Day)
            {
                this.activeViewType = ViewType.Day;
                this.ViewTypeChanged?.Invoke(false);
            }
            else
            {
                if (this.visibleDays.Count > 1 && this.activeViewType != ViewType.Week)
                {
                    this.activeViewType = ViewType.Week;
                    this.ViewTypeChanged?.Invoke(false);
                }
            }

            // The new days need a new query before listeners are told about them.
            UpdateFolderQuery();

            this.OnVisibleDaysChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Reads the work days again and tells listeners, which RefreshWorkDaysSettings alone does
        /// not do.
        /// </summary>
        public void ForceRefreshWorkDaysSettings()
        {
            RefreshWorkDaysSettings();
            ShowWorkDaysChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Setting slots 1 to 7 map to indices 1 to 6 and then 0. Slots 1 to 5 default to work days
        /// and slots 6 and 7 to days off, and design mode uses only these defaults.
        /// </summary>
        public void RefreshWorkDaysSettings()
        {
            for (int k = 0; k < 7; k++)
            {
                bool fDefault;
                if (k < 5)
                {
                    fDefault = true;
                }
                else
                {
                    fDefault = false;
                }
                if (UIUtils.DesignMode)
                {
                    this.WorkDays[(k + 1) % 7] = fDefault;
                }
                else
                {
                    this.WorkDays[(k + 1) % 7] = Program.Settings.GetCalendarWorkDay(k + 1, fDefault);
                }
            }
        }

        /// <summary>
        /// Copies the given days as they are, with no sorting, no view-type switch and no new
        /// query, and then raises both change events.
        /// </summary>
        public void SetVisibleDays(System.DateTime[] days)
        {
            visibleDays.Clear();
            foreach (DateTime day in days)
            {
                visibleDays.Add(day);
            }

            OnVisibleDaysChanged(EventArgs.Empty);
            SelectedDateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds a missing day or removes a present one, but never removes the last remaining day;
        /// in that case nothing happens.
        /// </summary>
        public void ToggleVisibleDay(DateTime day)
        {
            if (!visibleDays.Contains(day))
            {
                visibleDays.Add(day);
            }
            else if (visibleDays.Count > 1)
            {
                visibleDays.Remove(day);
            }
            else
            {
                return;
            }

            visibleDays.Sort();

            // Going down to one day switches to Day view and sets the selected start straight to
            // that day, without going through the view.
            if (visibleDays.Count == 1 && activeViewType != ViewType.Day)
            {
                selectedDateStart = visibleDays[0];
                activeViewType = ViewType.Day;
                ViewTypeChanged?.Invoke(false);
            }
            else if (visibleDays.Count > 1 && activeViewType != ViewType.Week)
            {
                activeViewType = ViewType.Week;
                ViewTypeChanged?.Invoke(false);
            }

            UpdateFolderQuery();

            this.OnVisibleDaysChanged(EventArgs.Empty);
            SelectedDateChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Folder query functions
        /// <summary>
        /// Skipped in design mode. Runtime rebuilds are wrapped in BeginUpdate/EndUpdate on the
        /// active view.
        /// </summary>
        internal void UpdateFolderQuery()
        {
            if (!UIUtils.DesignMode)
            {
                this.UpdateFolderQuery(this.activeView, true);
            }
        }

        /// <summary>
        /// Rebuild steps in order: get intervals from the view and clip them to TimeRange, detach
        /// the old callbacks, dispose the old view, create a new view from the folder, attach
        /// callbacks, prune the selection, then notify listeners.
        /// </summary>
        internal void UpdateFolderQuery(CalendarView view, bool useBeginUpdate, bool raiseFolderChangedEvent = true)
        {
            TimeInterval[] intervals = view.GenerateVisibleIntervals();

            intervals = filterIntervals(intervals, this.TimeRange);

            if (useBeginUpdate)
            {
                BeginUpdate();
            }

            // Detaching must come before the dispose below, because it unhooks CollectionChanged
            // from the view still held in cachedEvents.
            if (oldFolder != null)
            {
                DetachCallbacks(oldFolder);
            }

            if (cachedEvents != null)
            {
                cachedEvents.Dispose();
            }

            // Remembers which provider now has callbacks attached, for the next detach.
            oldFolder = this.baseFolder;

            if (this.baseFolder != null)
            {
                // Sorted by start, then folder, end, summary, uid and recurrence id.
                this.cachedEvents = this.baseFolder.CreateEventView(this, CancellationToken.None, intervals,
                    ScheduleSort.Start, ScheduleSort.Folder, ScheduleSort.End,
                    ScheduleSort.Summary, ScheduleSort.Uid, ScheduleSort.RecurrenceId);

                this.AttachCallbacks(this.baseFolder);
            }

            this.OnRefresh(EventArgs.Empty);

            // Drops selected events that the new view does not contain.
            UpdateSelectedEvents();

            // -1 means unread counts are not tracked for events.
            this.OnItemsCountChanged(new ItemsCountChangedEventArgs(-1, (this.cachedEvents != null) ? this.cachedEvents.Count : 0));

            if (useBeginUpdate)
            {
                EndUpdate();
            }

            // The non-short-circuit & evaluates both sides. The event is raised only when there
            // are listeners and the caller asked for it.
            if ((FolderChanged != null) & raiseFolderChangedEvent)
            {
                FolderChanged.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Keeps only selected events that the cached view contains, calling the view's
        /// RemovingSelectedEvent once for each dropped one. Whenever a view exists, it raises
        /// SelectedEventsChanged even if nothing was dropped.
        /// </summary>
        void UpdateSelectedEvents()
        {
            if (cachedEvents != null && this.selectedEvents != null)
            {
                var newItems = new List<EventItem>();
                foreach (var item in selectedEvents)
                {
                    if (cachedEvents.Contains(item))
                        newItems.Add(item);
                    else
                        this.activeView?.RemovingSelectedEvent();
                }
                this.selectedEvents = newItems;
                OnSelectedEventsChanged(new EventArgs());
            }
        }
        /// <summary>
        /// Clips each interval to the filter and drops those left empty. With filter Wednesday to
        /// Friday, Monday to Sunday becomes Wednesday to Friday, while Monday to Tuesday becomes
        /// Wednesday to Tuesday and is dropped. A null filter returns the intervals unchanged.
        /// </summary>
        static TimeInterval[] filterIntervals(TimeInterval[] intervals, TimeInterval filter)
        {
            if (filter == null)
            {
                return intervals;
            }

            List<TimeInterval> list = new List<TimeInterval>(intervals.Length);
            foreach (TimeInterval interval in intervals)
            {
                TimeInterval newInterval = new TimeInterval(
                    interval.Start >= filter.Start ? interval.Start : filter.Start,
                    interval.End <= filter.End ? interval.End : filter.End);

                if (newInterval.Start <= newInterval.End)
                {
                    list.Add(newInterval);
                }
            }

            // HACK: workaround to make DB select ignore "=" in WHERE because it is too strict (shows too few results)
            list.Add(new TimeInterval(filter.Start, filter.Start));

            return list.ToArray();
        }

        /// <summary>
        /// Re-sorts the live view in place without rebuilding the query.
        /// </summary>
        public void ResortCachedEvents()
        {
            if (cachedEvents != null)
            {
                cachedEvents.Resort();
            }
        }
        #endregion

        /// <summary>
        /// Subscribes to version changes, to property changes when the provider supports them, and
        /// to collection changes of the current cached view.
        /// </summary>
        private void AttachCallbacks(IViewProvider viewProvider)
        {
            viewProvider.ViewVersionIdChanged += ViewProvider_ViewVersionIdChanged;
            if (viewProvider is INotifyPropertyChanged propertyChangedProvider)
            {
                propertyChangedProvider.PropertyChanged += folder_PropertyChanged;
            }

            if (cachedEvents != null)
            {
                cachedEvents.CollectionChanged += cachedEvents_CollectionChanged;
            }
        }

        /// <summary>
        /// Mirror of AttachCallbacks. It unhooks the view held in cachedEvents, so it must run
        /// while that field still holds the subscribed view.
        /// </summary>
        private void DetachCallbacks(IViewProvider viewProvider)
        {
            viewProvider.ViewVersionIdChanged -= ViewProvider_ViewVersionIdChanged;
            if (cachedEvents != null)
            {
                cachedEvents.CollectionChanged -= cachedEvents_CollectionChanged;
            }
            if (viewProvider is INotifyPropertyChanged propertyChangedProvider)
            {
                propertyChangedProvider.PropertyChanged -= folder_PropertyChanged;
            }
        }

        /// <summary>
        /// A version change on the same provider is turned into a Folder reassignment, whose setter
        /// rebuilds the query because the stored id now differs.
        /// </summary>
        private void ViewProvider_ViewVersionIdChanged(object sender, EventArgs e)
        {
            if (!Equals(viewVersionId, baseFolder.ViewVersionId))
            {
                Folder = baseFolder;
            }
        }

        /// <summary>
        /// Reset prunes the selection against the new content. Adds and removes are forwarded as
        /// NewItems and RemoveItems, and replace and move are reported as RefreshItems with the new
        /// items. The count is published again in every case.
        /// </summary>
        private void cachedEvents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<EventItem> e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                UpdateSelectedEvents();
            }
            else if (e.Action != NotifyCollectionChangedAction.Replace && e.Action != NotifyCollectionChangedAction.Move)
            {
                if (e.OldItems != null)
                {
                    // If any removed item was selected, the view is told and the whole selection
                    // is cleared, not just that item.
                    foreach (var oldItem in e.OldItems)
                    {
                        if (SelectedEventsContainsItem(oldItem))
                        {
                            this.activeView.RemovingSelectedEvent();
                            SelectedEvent = null;
                            break;
                        }
                    }
                    OnRemoveItems(new ItemEventArgs<EventItem>(e.OldItems));
                }

                if (e.NewItems != null)
                {
                    OnNewItems(new ItemEventArgs<EventItem>(e.NewItems));
                }
            }
            else
            {
                OnRefreshItems(new ItemEventArgs<EventItem>(e.NewItems));
            }


            OnItemsCountChanged(new ItemsCountChangedEventArgs(-1, this.cachedEvents.Count));
        }

        /// <summary>
        /// Id, version and sync-flag changes are ignored. Any other property change raises
        /// FolderRefresh, posted to the UI thread because the notification may come from another
        /// thread.
        /// </summary>
        private void folder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "uniqueId":
                case "versionId":
                case "contentVersionId":
                case "syncFlags":
                    {
                        break;
                    }
                default:
                    {
                        this.SafeBeginInvoke(() =>
                        {
                            OnRefresh(e);
                        });
                        break;
                    }
            }
        }

        private void OnNewItems(ItemEventArgs<EventItem> e)
        {
            this.NewItems?.Invoke(this, e);
        }

        private void OnRemoveItems(ItemEventArgs<EventItem> e)
        {
            this.RemoveItems?.Invoke(this, e);
        }

        private void OnRefreshItems(ItemEventArgs<EventItem> e)
        {
            this.RefreshItems?.Invoke(this, e);
        }

        private void OnRefresh(EventArgs e)
        {
            this.FolderRefresh?.Invoke(this, e);
        }

        protected virtual void OnItemsCountChanged(ItemsCountChangedEventArgs e)
        {
            ItemsCountChanged?.Invoke(this, e);
        }

        private void OnVisibleDaysChanged(EventArgs e)
        {
            this.VisibleDaysChanged?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Day and week share one automation provider type, month has its own, and any other type
        /// falls back to the base provider.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderSimple GetUIAutomationProvider()
        {
            if (activeViewType == ViewType.Week || activeViewType == ViewType.Day)
                return new WeekCalendarViewAutomationProvider(this);
            else if (activeViewType == ViewType.Month)
                return new MonthCalendarViewAutomationProvider(this);
            return base.GetUIAutomationProvider();
        }

        /// <summary>
        /// Handled messages are still passed to base.WndProc first; afterwards Result is set to 1.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            bool handled = false;
            // The screen point packed in LParam goes to the active view, which opens the menu.
            if (m.Msg == WM_CONTEXTMENU)
            { this.activeView?.ContextMenu(this, Common.UI.CommonUIUtils.GetPointFromLParam(m.LParam)); handled = true; }
            else if (m.Msg == WM_GESTURENOTIFY)
            {
                // Answers the gesture notification by asking for zoom and for pan with
                // single-finger, gutter and inertia options. If the configuration cannot be set,
                // an exception is thrown.
                WinApi.GESTURECONFIG[] gestureConfig = new WinApi.GESTURECONFIG[2];
                gestureConfig[0].dwID = GID_ZOOM;     // Zoom
                gestureConfig[0].dwWant = GC_ZOOM;
                gestureConfig[0].dwBlock = 0;
                gestureConfig[1].dwID = GID_PAN; //pan
                gestureConfig[1].dwWant =
                    GC_PAN |
                    GC_PAN_WITH_SINGLE_FINGER_VERTICALLY |
                    GC_PAN_WITH_SINGLE_FINGER_HORIZONTALLY |
                    GC_PAN_WITH_INERTIA |
                    GC_PAN_WITH_GUTTER;

                gestureConfig[1].dwBlock = 0;
                if (!WinApi.Win32.SetGestureConfig(
                    Handle,                // window for which configuration is specified
                    0,                            // reserved, must be 0
                    gestureConfig.Length,        // count of GESTURECONFIG structures
                    gestureConfig,                // array of GESTURECONFIG structures, dwIDs will be processed in the order specified 
                                                 // and repeated occurrences will overwrite previous ones
                    Marshal.SizeOf(typeof(WinApi.GESTURECONFIG)))) // sizeof(GESTURECONFIG)
                {
                    throw new Exception("Error in execution of SetGestureConfig");
                }
                handled = true;
            }
            else if (m.Msg == WM_GESTURE)
            {
                handled = handleGesture(ref m);
            }
            else if (m.Msg == WM_TOUCH)
            {
                handled = handleTouch(ref m);
            }
            base.WndProc(ref m);
            if (handled)
            {
                try
                {
                    m.Result = new IntPtr(1);
                }
                catch (Exception)
                { }
            }
        }

        private void setupGestureStructSizes()
        {
            gestureInfoSize = Marshal.SizeOf(new WinApi.GESTUREINFO());
        }
        /// <summary>
        /// Reads GESTUREINFO for the message and turns zoom and pan into view calls. It returns
        /// false only if something throws, and true otherwise, even when GetGestureInfo fails.
        /// </summary>
        private bool handleGesture(ref Message m)
        {
            try
            {
                WinApi.GESTUREINFO gestureInfo = new WinApi.GESTUREINFO();
                gestureInfo.cbSize = gestureInfoSize;
                if (WinApi.Win32.GetGestureInfo(m.LParam, ref gestureInfo))
                {
                    switch (gestureInfo.dwID)
                    {
                        case GID_BEGIN:
                            break;
                        case GID_END:
                            // Gesture end finishes the pan in the last chosen direction with a
                            // zero delta.
                            this.activeView.Pan(PanState.Finish, this.currentPanDirection, 0);
                            break;
                        case GID_ZOOM:
                            // Zoom begin stores the start distance and point. Later messages zoom
                            // by the ratio of the new distance to the previous one, for example
                            // 250 after 200 gives 1.25, and then keep the new distance as the
                            // base.
                            if ((gestureInfo.dwFlags == GF_BEGIN))
                            {
                                this.gestureArguments = (int)(gestureInfo.ullArguments & ULL_ARGUMENTS_BIT_MASK);

                                gestureFirstPoint.X = (int)gestureInfo.ptsLocation.x;
                                gestureFirstPoint.Y = (int)gestureInfo.ptsLocation.y;
                                gestureFirstPoint = this.PointToClient(gestureFirstPoint);
                            }
                            else
                            {
                                gestureSecondPoint.X = (int)gestureInfo.ptsLocation.x;
                                gestureSecondPoint.Y = (int)gestureInfo.ptsLocation.y;
                                gestureSecondPoint = this.PointToClient(gestureSecondPoint);

                                double argumentsScale = (double)(gestureInfo.ullArguments & ULL_ARGUMENTS_BIT_MASK) / this.gestureArguments;
                                this.activeView.Zoom(argumentsScale);
                                this.Invalidate();

                                gestureFirstPoint = gestureSecondPoint;
                                this.gestureArguments = (int)(gestureInfo.ullArguments & ULL_ARGUMENTS_BIT_MASK);
                            }
                            break;
                        case GID_PAN:
                            // Pan end reports End and begin records the start point and reports
                            // Begin. Every update sends the movement along the locked axis since
                            // the previous point.
                            if ((gestureInfo.dwFlags == GF_END))
                            {
                                this.activeView.Pan(PanState.End, this.currentPanDirection, 0);
                            }
                            else
                            {
                                if ((gestureInfo.dwFlags == GF_BEGIN))
                                {
                                    gestureFirstPoint.X = (int)gestureInfo.ptsLocation.x;
                                    gestureFirstPoint.Y = (int)gestureInfo.ptsLocation.y;
                                    gestureFirstPoint = this.PointToClient(gestureFirstPoint);

                                    gestureJustStarted = true;
                                    this.activeView.Pan(PanState.Begin, this.currentPanDirection, 0);
                                }
                                else
                                {
                                    gestureSecondPoint.X = (int)gestureInfo.ptsLocation.x;
                                    gestureSecondPoint.Y = (int)gestureInfo.ptsLocation.y;
                                    gestureSecondPoint = this.PointToClient(gestureSecondPoint);

                                    if (gestureJustStarted)
                                    {
                                        // The direction is chosen once per pan, from the first
                                        // update. A first move of 30 px across and 10 px down
                                        // locks it to horizontal.
                                        if (Math.Abs(gestureSecondPoint.X - gestureFirstPoint.X) > Math.Abs(gestureSecondPoint.Y - gestureFirstPoint.Y))
                                        {
                                            this.currentPanDirection = PanDirection.Horizontal;
                                        }
                                        else
                                        {
                                            this.currentPanDirection = PanDirection.Vertical;
                                        }

                                        gestureJustStarted = false;
                                    }

                                    // The delta is measured from the previous update, not from the
                                    // pan start. Points at y 100 and then 112 send 12, and the
                                    // next update measures from 112.
                                    this.activeView.Pan((PanState.Update), this.currentPanDirection, (this.currentPanDirection == PanDirection.Horizontal) ? (gestureSecondPoint.X - gestureFirstPoint.X) :
                                     (gestureSecondPoint.Y - gestureFirstPoint.Y));
                                    gestureFirstPoint = gestureSecondPoint;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            { return false; }
            return true;
        }

        private bool handleTouch(ref Message m)
        {
            return true;
        }
        #endregion

        #region Overidden
        /// <summary>
        /// Key presses reach the active view before the base handling runs.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            this.activeView.KeyPress(this, e);
            base.OnKeyPress(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.activeView.MouseEnter(this, e);
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Leaving hides the balloon. If no drag started here is in progress, the view switches
        /// from moving to drag mode.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            balloonManager.HideBalloon();
            this.activeView.MouseLeave(this, e);

            if (currentDragData == null)
            {
                this.activeView.SwitchFromMovingToDrag();
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            this.activeView.Leave(this, e);
            base.OnLeave(e);
        }
        #endregion
        #region Hotkeys

        /// <summary>
        /// Gets a value indicating whether shortcuts handling in ProcessCmdKey is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool HandleShortcuts
        {
            get
            {
                return handleShortcuts;
            }
            set
            {
                handleShortcuts = value;
            }
        }

        /// <summary>
        /// While the view is moving an event, every key is swallowed, and Escape cancels the move.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.activeView.Mode == CalendarView.UserMode.Moving)
            {
                if (keyData == Keys.Escape)
                {
                    activeView.CancelMoving();
                }
                return true;
            }

            var e = new System.Windows.Forms.KeyEventArgs(keyData);

            // With shortcuts on, Delete, copy, paste, cut and select-all are handled here. Delete
            // passes UIUtils.IsFusePressed as noConfirmation.
            if (HandleShortcuts)
            {
                if (e.KeyCode.Compat() == Keys.Delete)
                {
                    DeleteSelected(false, UIUtils.IsFusePressed);
                    return true;
                }

                if (e.KeyData.IsCopy())
                {
                    CopyToClipboard();
                    return true;
                }

                if (e.KeyData.IsPaste())
                {
                    PasteFromClipboard();
                    return true;
                }

                if (e.KeyData.IsCut())
                {
                    CutToClipboard();
                    return true;
                }

                if (e.KeyData.IsSelectAll())
                {
                    SelectAll();
                    return true;
                }
            }

            // A key bound to a category toggles that category on those selected items whose item
            // type the category allows.
            var category = Program.CategoryManager.GetCategory(e.KeyData);

            if (category != null)
            {
                var selectedItems = SelectedCategoriesItems;
                selectedItems = selectedItems.Where(i => category.ParentTypes.HasFlag(ItemTypeCommon.GetItemType(i)));

                GroupToggleCategory(selectedItems, category);

                return true;
            }

            // Any other key goes to base only if it carries a modifier, Shift or Alt, or if the
            // view is in a mode other than browsing or a click or drag in the correct area.
            // Otherwise false lets the key reach KeyDown and the view.
            return (e.KeyData.HasDisjointModifier() ||

                e.KeyData.HasFlag(Keys.Shift) ||
                e.KeyData.HasFlag(Keys.Alt) ||

                (this.activeView.Mode != CalendarView.UserMode.Browsing &&
                this.activeView.Mode != CalendarView.UserMode.ClickedInCorrectArea &&
                this.activeView.Mode != CalendarView.UserMode.DraggedInCorrectArea))
                && base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Events
        /// <summary>
        /// Losing focus from the title box and deactivating the parent form both count as leaving
        /// for the view.
        /// </summary>
        private void textBoxEdit_Leave(object sender, EventArgs e)
        {
            this.activeView.Leave(sender, e);
        }

        private void ParentForm_Deactivate(object sender, EventArgs e)
        {
            this.activeView.Leave(sender, e);
        }

        /// <summary>
        /// Repaints while visible so the current-time marker advances. With
        /// KeepScrolledOnCurrentTime, the week view also scrolls to keep that marker centered once
        /// it is within 10% of the middle.
        /// </summary>
        private void timerMinute_Tick(object sender, EventArgs e)
        {
            if (Visible)
            {
                if (KeepScrolledOnCurrentTime && activeView == weekCalendarView)
                {
                    var currentTimePositionRelative = weekCalendarView.GetHourY(DateTime.Now, false, WeekCalendarView.SnapToGridMode.Minute) - weekCalendarView.WeekMainVerticalPosition;
                    var middle = (weekCalendarView.InnerHeight - weekCalendarView.WeekMainVerticalPosition) / 2;
                    // Example: with middle 300 and the marker at 320 from the top, |20| < 30, so
                    // the scrollbar moves down by 20.
                    if (Math.Abs(currentTimePositionRelative - middle) < middle * 0.1)
                        scrollBar.Value += currentTimePositionRelative - middle;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Fires after midnight; it reschedules for the next midnight and then refreshes the
        /// date-dependent parts.
        /// </summary>
        private void timerMidnight_Tick(object sender, EventArgs e)
        {
            timerMidnight.Stop();
            StartMidnightTimer();
            RefreshCalendar();
        }

        /// <summary>
        /// Day view jumps to today if RefreshCalendarDayViewAfterMidnight is set. Week view with
        /// upcoming days raises that event again so listeners recompute the range. Both cases end
        /// with a repaint.
        /// </summary>
        public void RefreshCalendar()
        {
            if (ActualViewType == ViewType.Day && RefreshCalendarDayViewAfterMidnight)
            {
                SetSelectedDate(DateTime.Now, DateTime.Now);
            }

            if(ActualViewType == ViewType.Week && ShowUpcomingDays)
            {
                ShowUpcomingDaysChanged?.Invoke(null, EventArgs.Empty);
            }

            Invalidate();
        }

        /// <summary>
        /// The interval runs to the next midnight plus one second. At 23:59:30 that is 30 000 + 1
        /// 000 = 31 000 ms; Math.Max keeps the first part from going negative.
        /// </summary>
        private void StartMidnightTimer()
        {
            DateTime now = DateTime.Now;
            timerMidnight.Interval = (int)Math.Max(0f, (now.Date.AddDays(1f) - now).TotalMilliseconds) + 1000;
            timerMidnight.Start();
        }

        /// <summary>
        /// Each 30 ms tick advances touch scrolling in the active view.
        /// </summary>
        private void timerTouchScroll_Tick(object sender, EventArgs e)
        {
            activeView.TouchScrollTimerTick();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // This method is called when the control is added to the form and on DPI change.

            base.ScaleControl(factor, specified);

            this.weekCalendarView.Scale();
            this.monthCalendarView.Scale();
        }
        #endregion
        #region ISelectedItems implementation

        public void AddSelectedEvent(EventItem item)
        {
            AddSelectedEvents(Enumerable.Repeat(item, 1));
        }

        /// <summary>
        /// New items are inserted at the front, so the last one added becomes SelectedEvent. An
        /// already selected item is moved to the front when more than one is selected; this
        /// reorders without repainting or raising a change.
        /// </summary>
        public void AddSelectedEvents(IEnumerable<EventItem> items)
        {
            bool changed = false;

            foreach (var item in items)
            {
                if (SelectedEventsContainsItem(item))
                {
                    if (selectedEvents.Count > 1)
                    {
                        EventItem itemUsed = null;

                        foreach (var evItem in selectedEvents)
                        {
                            if (evItem.Equals(item))
                            {
                                itemUsed = evItem;
                            }
                        }

                        if (itemUsed != null)
                        {
                            selectedEvents.Remove(itemUsed);
                        }

                        selectedEvents.Insert(0, item);
                    }
                }
                else
                {
                    selectedEvents.Insert(0, item);
                    changed = true;
                }
            }

            if (changed)
            {
                this.Refresh();
                this.OnSelectedEventsChanged(EventArgs.Empty);
            }
        }

        public void RemoveSelectedEvent(EventItem item)
        {
            RemoveSelectedEvents(Enumerable.Repeat(item, 1));
        }

        /// <summary>
        /// Removes one equal instance per item, the last match found. It refreshes and raises the
        /// change once if anything was removed.
        /// </summary>
        public void RemoveSelectedEvents(IEnumerable<EventItem> items)
        {
            bool changed = false;
            foreach (var item in items)
            {
                EventItem itemUsed = null;
                foreach (EventItem evItem in selectedEvents)
                {
                    if (evItem.Equals(item))
                    {
                        itemUsed = evItem;
                    }
                }
                if (itemUsed != null)
                {
                    this.selectedEvents.Remove(itemUsed);
                    changed = true;
                }
            }

            if (changed)
            {
                this.Refresh();
                this.OnSelectedEventsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Acts only when there is a selection and the primary event's folder is writable. The
        /// deletion is undoable, and the popup says whether whole events or a single occurrence
        /// were removed.
        /// </summary>
        public void DeleteSelected(bool permanently, bool noConfirmation)
        {
            if (this.SelectedEvent != null && !this.SelectedEvent.Folder.IsReadOnly)
            {
                balloonManager.HideBalloon();
                var result = UIUtils.DeleteItemsWithUndo(selectedEvents, permanently, noConfirmation, ParentForm);

                if ((result & UIUtils.DeleteItemsResult.ItemsDeleted) != 0)
                {
                    EventDeleted();
                }
                else if ((result & UIUtils.DeleteItemsResult.OccurrenceChanged) != 0)
                {
                    OccurrenceDeleted();
                }
            }
        }

        /// <summary>
        /// Yields every selected event, or nothing when there is no selection.
        /// </summary>
        public IEnumerable<ICategorizableItem> ActiveCategoriesItems
        {
            get
            {
                if (SelectedEvent == null)
                {
                    yield break;
                }

                if (SelectedEvents.Contains(SelectedEvent))
                {
                    foreach (var item in SelectedEvents)
                    {
                        yield return item;
                    }
                }
                else if (SelectedEvent != null)
                {
                    yield return SelectedEvent;
                }
            }
        }

        /// <summary>
        /// All selected events as categorizable items, regardless of the context-menu target.
        /// </summary>
        public IEnumerable<ICategorizableItem> SelectedCategoriesItems =>
            from i in SelectedEvents
            select i;

        /// <summary>
        /// All three category edits delegate to the shared category operations.
        /// </summary>
        public void GroupCategorize(System.Collections.Generic.IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            MailClient.UI.Categories.CommonOperations.AddCategories(items, categories);
        }

        public void GroupUncategorize(System.Collections.Generic.IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            MailClient.UI.Categories.CommonOperations.RemoveCategories(items, categories);
        }

        public void GroupToggleCategory(System.Collections.Generic.IEnumerable<ICategorizableItem> items, CategoryItem category)
        {
            MailClient.UI.Categories.CommonOperations.ToggleCategory(items, category);
        }
        #endregion

        /// <summary>
        /// Update batching applies to the active view only.
        /// </summary>
        public void BeginUpdate()
        {
            activeView.BeginUpdate();
        }

        public void EndUpdate()
        {
            activeView.EndUpdate();
        }

        #region Context Menu Stuff

        /// <summary>
        /// Sets menu visibility for empty space (new event, today, go to date, preferences) or for
        /// an event (open, save, print and edit options limited by a read-only folder and by the
        /// user's role). It then stores the target and shows the menu if allowed.
        /// </summary>
        public void ShowContextMenu(EventItem eventItem, System.Drawing.Point location)
        {
            if (eventItem == null)
            {
                this.menuItem_Context_Open.Visible = false;

                this.menuItem_Context_ShowAsICalendar.Visible = false;
                this.menuItem_Context_SaveAs.Visible = false;
                this.menuItem_Context_Delete.Visible = false;
                this.menuItem_Context_MoveToFolder.Visible = false;
                this.menuItem_Context_CopyToFolder.Visible = false;
                this.menuItem_Context_Tag.Visible = false;

                this.menuItem_Context_Print.Visible = false;
                this.menuItem_Context_PrintSelected.Visible = false;

                this.menuItem_Context_Preferences.Visible = true;

                this.menuItem_Context_Today.Visible = true;
                this.menuItem_Context_NewEvent.Visible = true;
                this.menuItem_Context_NewAllDayEvent.Visible = true;
                // Go-to-date on empty space is optional through
                // ShowGoToDateOptionWhenEventItemIsNull.
                this.menuItem_Context_GoToDate.Visible = ShowGoToDateOptionWhenEventItemIsNull;

                this.menuItem_Context_ShowAs.Visible = false;
                this.menuItem_Context_Private.Visible = false;
                this.menuItem_Context_InviteAttendees.Visible = false;
                this.menuItem_Context_Reminder.Visible = false;

                this.menuItem_Context_SeparatorOnlineMeeting.Visible = false;
                this.menuItem_Context_ChangeToOnlineMeeting.Visible = false;
                this.menuItem_Context_JoinOnlineMeeting.Visible = false;

                this.menuItem_Context_Separator1.Visible = false;
                this.menuItem_Context_Separator2.Visible = false;
                this.menuItem_Context_Separator3.Visible = false;
                this.menuItem_Context_Separator4.Visible = false;
                this.menuItem_Context_Separator5.Visible = false;
                this.menuItem_Context_Separator6.Visible = true;
                this.menuItem_Context_Separator7.Visible = true;
                this.menuItem_Context_Separator8.Visible = true;
            }
            else
            {
                bool isRoCalendar = eventItem.Folder.IsReadOnly;
                // ownEvent is true when the user is the organizer; together with isRoCalendar it
                // decides the items below.
                bool ownEvent = eventItem.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Organizer;

                this.menuItem_Context_Open.Visible = true;

                this.menuItem_Context_ShowAsICalendar.Visible = true;
                this.menuItem_Context_SaveAs.Visible = true;

                // Calendar-related
                this.menuItem_Context_Delete.Visible = !isRoCalendar;
                this.menuItem_Context_MoveToFolder.Visible = !isRoCalendar;
                this.menuItem_Context_CopyToFolder.Visible = true;
                this.menuItem_Context_Tag.Visible = true;

                this.menuItem_Context_Print.Visible = true;
                this.menuItem_Context_PrintSelected.Visible = true;

                this.menuItem_Context_Preferences.Visible = false;

                this.menuItem_Context_Today.Visible = false;
                this.menuItem_Context_NewEvent.Visible = false;
                this.menuItem_Context_NewAllDayEvent.Visible = false;
                this.menuItem_Context_GoToDate.Visible = false;

                this.menuItem_Context_ShowAs.Visible = !isRoCalendar;
                this.menuItem_Context_Reminder.Visible = !isRoCalendar;

                this.menuItem_Context_Private.Visible = !ownEvent && !isRoCalendar;
                this.menuItem_Context_InviteAttendees.Visible = !ownEvent && !isRoCalendar;

                this.menuItem_Context_Separator1.Visible = !isRoCalendar;
                this.menuItem_Context_Separator2.Visible = true;
                this.menuItem_Context_Separator3.Visible = true;
                this.menuItem_Context_Separator4.Visible = true;

                this.menuItem_Context_Separator5.Visible = true;
                this.menuItem_Context_Separator6.Visible = false;
                this.menuItem_Context_Separator7.Visible = false;
                this.menuItem_Context_Separator8.Visible = false;

                this.menuItem_Context_SeparatorOnlineMeeting.Visible = (!ownEvent || eventItem.IsOnlineMeeting) && !isRoCalendar;
                this.menuItem_Context_ChangeToOnlineMeeting.Visible = !ownEvent && !eventItem.IsOnlineMeeting && !isRoCalendar;
                this.menuItem_Context_JoinOnlineMeeting.Visible = eventItem.IsOnlineMeeting;

                // The show-as choices follow the account's supported transparency values. An
                // account that lists none, or one that is not a scheduling account, gets all four.
                var schedAccount = eventItem.Folder.Account as ISchedulingAccount;
                var supportedTrans = schedAccount?.SupportedTransparency?.ToList() ?? new List<ScheduleTransparency>();

                this.menuItem_Context_ShowAs_Busy.Visible = supportedTrans.Count == 0 || supportedTrans.Contains(ScheduleTransparency.Opaque);
                this.menuItem_Context_ShowAs_Free.Visible = supportedTrans.Count == 0 || supportedTrans.Contains(ScheduleTransparency.Transparent);
                this.menuItem_Context_ShowAs_OutOfOffice.Visible = supportedTrans.Count == 0 || supportedTrans.Contains(ScheduleTransparency.OutOfOffice);
                this.menuItem_Context_ShowAs_Tentative.Visible = supportedTrans.Count == 0 || supportedTrans.Contains(ScheduleTransparency.TemporaryOutOfOffice);

                // The provider submenu is rebuilt every time. Each item schedules an online
                // meeting for this event inside BeginUpdate/EndUpdate, using the provider's key.
                if (!ownEvent && !eventItem.IsOnlineMeeting)
                {
                    this.menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Clear();
                    foreach (var provider in CommonOperations.GetOnlineMeetingProvidersForFolder(eventItem.Folder))
                    {
                        var item = new ToolStripMenuItem(provider.Value);
                        item.Click += (sender, e) =>
                        {
                            eventItem.BeginUpdate();
                            CommonOperations.ScheduleOnlineMeeting(eventItem, eventItem.Folder, provider.Key, new OnlineMeetingOptions());
                            eventItem.EndUpdate();
                        };
                        this.menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Add(item);
                    }
                }
            }

            // The target is stored even when AllowContextMenu keeps the menu from showing.
            this.contextMenuEvent = eventItem;

            if (AllowContextMenu)
            {
                this.menuContext.Show(this, location);
            }
        }

        /// <summary>
        /// Overload that places the menu at the current pointer position.
        /// </summary>
        public void ShowContextMenu(EventItem eventItem)
        {
            ShowContextMenu(eventItem, this.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show "Go to date" context menu option when SelectedEvent is null.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowGoToDateOptionWhenEventItemIsNull { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to allow context menu.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowContextMenu { get; set; } = true;

        /// <summary>
        /// Chooses the start of a new event from the right-click position, falling back to the
        /// selected day.
        /// </summary>
        private void newEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no right-click time recorded, the new event starts on the selected day at the
            // workday start time.
            if (activeView.SelectedDateTimeByRightClick <= DateTime.MinValue)
            {
                DateTime eventStartHour;
                DateTime workHourStart = DateTime.ParseExact(Program.Settings.WorkDayStart, "H:mm", CultureInfo.InvariantCulture);
                eventStartHour = new DateTime(this.SelectedDate.Year, this.SelectedDate.Month, this.SelectedDate.Day,
                    workHourStart.Hour, workHourStart.Minute, workHourStart.Second);

                ShowForm(eventStartHour);
            }
            else
            {
                DateTime eventStartHour = activeView.SelectedDateTimeByRightClick;

                // In month view, a right click inside a selection that is not exactly one day long
                // opens an all-day event spanning the selection.
                if (SelectedDateStart <= eventStartHour && eventStartHour <= SelectedDateEnd 
                    && activeView is MonthCalendarView
                    && SelectedDateStart.AddDays(1) != SelectedDateEnd)
                {
                    if (FolderNew != null)
                    {
                        formEvent.ShowEventForm(FolderNew, SelectedDateStart, SelectedDateEnd, true);
                    }
                }
                else if (activeView.SelectedAllDayByRightClick)
                {
                    // A right click on the all-day area uses that day at the workday start time;
                    // otherwise the clicked time is used as it is.
                    var workHourStart = DateTime.ParseExact(
                        Program.Settings.WorkDayStart,
                        "H:mm",
                        CultureInfo.InvariantCulture);

                    eventStartHour = new DateTime(
                        eventStartHour.Year,
                        eventStartHour.Month,
                        eventStartHour.Day,
                        workHourStart.Hour,
                        workHourStart.Minute,
                        workHourStart.Second);

                    ShowForm(eventStartHour);
                }
                else
                {
                    ShowForm(eventStartHour);
                }
            }

            // Local helper that does nothing without a target folder.
            void ShowForm(DateTime eventstarthour)
            {
                if (FolderNew == null)
                {
                    return;
                }

                formEvent.ShowEventForm(FolderNew, eventstarthour, false);
            }
        }

        /// <summary>
        /// Creates an all-day event over the selection if the right-click time lies within it,
        /// otherwise on the clicked time.
        /// </summary>
        private void newAllDayEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FolderNew != null)
            {
                var selectedDateTimeByRightClick = activeView.SelectedDateTimeByRightClick;

                if (SelectedDateStart <= selectedDateTimeByRightClick && selectedDateTimeByRightClick <= SelectedDateEnd)
                {
                    formEvent.ShowEventForm(FolderNew, SelectedDateStart, SelectedDateEnd, true);
                }
                else
                {
                    formEvent.ShowEventForm(FolderNew, activeView.SelectedDateTimeByRightClick, true);
                }
            }
        }

        private void todayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.activeView.GoToToday();
        }

        private void goToDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToDate();
        }

        /// <summary>
        /// Opens the dialog preset to the current layout, using work week when only work days show.
        /// The chosen date and layout are applied inside one BeginUpdate/EndUpdate.
        /// </summary>
        public void GoToDate()
        {
            formGoToDate.CalendarViewType showIn;
            switch (this.activeViewType)
            {
                case ViewType.Day:
                    showIn = formGoToDate.CalendarViewType.DayView;
                    break;
                case ViewType.Week:
                    if (this.ShowWorkDaysOnly)
                    {
                        showIn = formGoToDate.CalendarViewType.WorkWeekView;
                    }
                    else
                    {
                        showIn = formGoToDate.CalendarViewType.WeekView;
                    }
                    break;
                default:
                    showIn = formGoToDate.CalendarViewType.MonthView;
                    break;
            }

            // The date is set before the layout switch, so the new view opens on that date.
            using (var form = new formGoToDate(this.SelectedDate, showIn))
            {
                if (form.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    this.BeginUpdate();

                    this.SelectedDate = form.SelectedDate;

                    switch (form.SelectedShowIn)
                    {
                        case formGoToDate.CalendarViewType.DayView:
                            this.ActualViewType = ViewType.Day;
                            break;

                        case formGoToDate.CalendarViewType.WeekView:
                            this.ShowUpcomingDays = false;
                            this.ShowWorkDaysOnly = false;
                            this.ActualViewType = ViewType.Week;
                            break;

                        case formGoToDate.CalendarViewType.WorkWeekView:
                            this.ShowWorkDaysOnly = true;
                            this.ShowUpcomingDays = false;
                            this.ActualViewType = ViewType.Week;
                            break;

                        case formGoToDate.CalendarViewType.MonthView:
                            this.ActualViewType = ViewType.Month;
                            break;
                    }

                    this.EndUpdate();
                }
            }
        }

        private void calendarPreferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UISettingsManager.ShowSettings("Calendar");
        }

        /// <summary>
        /// Deletes the whole selection when the right-clicked event is part of it, otherwise only
        /// that event.
        /// </summary>
        private void deleteToolStripMenu_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent == null)
            {
                return;
            }

            if (SelectedEvents.Contains(contextMenuEvent))
            {
                DeleteSelected(false, UIUtils.IsFusePressed);
            }
            else
            {
                deleteEvent(contextMenuEvent, false, UIUtils.IsFusePressed);
            }
        }

        private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
        {
            this.SaveAs(true);
        }

        /// <summary>
        /// Non-master items show their parent's properties when the parent is a schedule object;
        /// masters show their own.
        /// </summary>
        private void menuItem_Context_Properties_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                using (FormItemProperties dlg = new FormItemProperties(
                    contextMenuEvent.Type != RecurringItemType.Master ? 
                    contextMenuEvent.ParentItem as IScheduleObject ?? contextMenuEvent 
                    : (IScheduleObject)contextMenuEvent))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Shows the parent's iCalendar source when the parent is a schedule object, otherwise the
        /// event's own.
        /// </summary>
        private void menuItem_Context_ShowAsICalendar_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                var form = formSource.CreateICalendarView(contextMenuEvent.ParentItem as IScheduleObject ?? contextMenuEvent);
                form.Show();
            }
        }

        /// <summary>
        /// Toggles using the current check: unchecked makes every selected event private, checked
        /// makes them public. A failed save shows a warning.
        /// </summary>
        private void menuItem_Context_Private_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (var item in SelectedEvents)
                {
                    item.Class = new ScheduleClass(menuItem_Context_Private.Checked == false
                        ? StandardScheduleClass.Private
                        : StandardScheduleClass.Public);
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The show-as handlers set transparency on the right-clicked event only, and report a
        /// failed save as a warning.
        /// </summary>
        private void menuItem_Context_ShowAs_Free_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.contextMenuEvent != null)
                {
                    this.contextMenuEvent.Transparency = ScheduleTransparency.Transparent;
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
                if (this.contextMenuEvent != null)
                {
                    this.contextMenuEvent.Transparency = ScheduleTransparency.TemporaryOutOfOffice;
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
                if (this.contextMenuEvent != null)
                {
                    this.contextMenuEvent.Transparency = ScheduleTransparency.Opaque;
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
                if (this.contextMenuEvent != null)
                {
                    this.contextMenuEvent.Transparency = ScheduleTransparency.OutOfOffice;
                }
            }
            catch (OperationException ex)
            {
                MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Asks before opening many events, then opens one editor per selected event.
        /// </summary>
        private void menuItem_Context_Open_Click(object sender, EventArgs e)
        {
            var selected = new List<EventItem>(SelectedEvents);

            if (!UIUtils.AskMultipleOpening(this, selected.Count))
            {
                return;
            }

            foreach (var item in selected)
            {
                CommonOperations.ShowEditScheduleObjectDialog(item);
            }
        }

        private void menuItem_Context_InviteAttendees_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                formEvent.ShowEventForm(contextMenuEvent, formEvent.InitialFocus.Scheduling);
            }
        }

        /// <summary>
        /// Accept, decline and tentative apply only when that item is not already checked. They use
        /// FilterActiveItems with Distinct, because a series choice can map several occurrences to
        /// the same master.
        /// </summary>
        private void menuItem_Context_Accepted_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_Accepted.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState(FilterActiveItems().Distinct(),
                    StandardAttendeePartStatus.Accepted);
            }
        }

        private void menuItem_Context_Declined_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_Declined.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState(FilterActiveItems().Distinct(),
                    StandardAttendeePartStatus.Declined);
            }
        }

        private void menuItem_Context_Tentative_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_Tentative.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState(FilterActiveItems().Distinct(),
                    StandardAttendeePartStatus.Tentative);
            }
        }

        /// <summary>
        /// Lazy: for each recurring master or occurrence, the recurrence dialog runs when
        /// enumeration reaches it. Cancel skips the item, choosing the series yields its parent
        /// when that is an EventItem, and any other case yields the item itself.
        /// </summary>
        public IEnumerable<EventItem> FilterActiveItems()
        {
            foreach (var item in ActiveItems)
            {
                if (item.Type == RecurringItemType.Master || item.Type == RecurringItemType.Occurrence)
                {
                    var choice = CommonOperations.AskScheduleRecurrence(item);

                    if (choice == DialogRecurrenceChoice.Cancelled)
                    {
                        continue;
                    }

                    if (choice == DialogRecurrenceChoice.Master)
                    {
                        if (item.ParentItem is EventItem parent)
                        {
                            yield return parent;
                            continue;
                        }
                    }
                }

                yield return item;
            }
        }

        /// <summary>
        /// Completed and in-progress go straight to ActiveItems, without the series prompt.
        /// </summary>
        private void menuItem_Context_Completed_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_Completed.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState(ActiveItems,
                    StandardAttendeePartStatus.Complete);
            }
        }

        private void menuItem_Context_InProgress_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_InProgress.CheckState != CheckState.Checked)
            {
                CommonOperations.AttendeeSetState(ActiveItems,
                    StandardAttendeePartStatus.InProgress);
            }
        }

        private void menuItem_Context_Print_Click(object sender, EventArgs e)
        {
            this.PrintAll(true);
        }

        /// <summary>
        /// With no selection, prints only the right-clicked event.
        /// </summary>
        private void menuItem_Context_PrintSelected_Click(object sender, EventArgs e)
        {
            if (this.selectedEvents.Count == 0 && this.contextMenuEvent != null)
            {
                this.Print(new List<IEvent> { this.contextMenuEvent }, true, true);
            }
            else
            {
                this.PrintSelected(true);
            }
        }

        /// <summary>
        /// Runs before the menu shows. It enables new-event items only for a writable target folder
        /// and, for an event, sets the privacy, show-as and reminder checks and the reply and
        /// forward items by role.
        /// </summary>
        private void menuContext_Opening(object sender, CancelEventArgs e)
        {
            var accounts = new HashSet<ISchedulingAccount>();
            var readonlyAccount = false;

            menuItem_Context_NewAllDayEvent.Enabled =
                menuItem_Context_NewEvent.Enabled = FolderNew != null && FolderNew.IsReadOnly == false;

            if (contextMenuEvent != null)
            {
                this.contextMenuEvent.GetScheduleUserRole(out _, out var attendee);
                this.menuItem_Context_Private.Checked =
                    contextMenuEvent.Class.Class == StandardScheduleClass.Private;

                this.menuItem_Context_ShowAs_Free.Checked
                    = this.contextMenuEvent.Transparency == ScheduleTransparency.Transparent;
                this.menuItem_Context_ShowAs_Tentative.Checked
                    = this.contextMenuEvent.Transparency == ScheduleTransparency.TemporaryOutOfOffice;
                this.menuItem_Context_ShowAs_OutOfOffice.Checked
                    = this.contextMenuEvent.Transparency == ScheduleTransparency.OutOfOffice;
                this.menuItem_Context_ShowAs_Busy.Checked
                    = this.contextMenuEvent.Transparency == ScheduleTransparency.Opaque;

                // Checks the reminder item whose Tag equals the event's reminder advance.
                foreach (ToolStripMenuItem item in menuItem_Context_Reminder.DropDownItems)
                {
                    if (item.Tag is TimeSpan value)
                    {
                        item.Checked = contextMenuEvent.ReminderAdvance.Equals(value);
                    }
                }

                // The organizer sees the reply items, and an attendee sees send email.
                var ownEvent = contextMenuEvent.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Organizer;
                var otherOwnerEvent = contextMenuEvent.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Attendee;

                menuItem_Context_SendEmail.Visible = otherOwnerEvent;
                menuItem_Context_Reply.Visible = ownEvent;
                menuItem_Context_ReplyAll.Visible = ownEvent;
                menuItem_Context_Forward.Visible = true;
                menuItem_Context_Forward_Forward.Visible = contextMenuEvent.CanForward();
                menuItem_Context_SeparatorReplyForward.Visible = true;
                menuItem_Context_Properties.Visible = true;

                // Send email needs at least one attendee across ActiveItems, reply needs an
                // organizer address, and reply all needs an organizer or attendees.
                menuItem_Context_SendEmail.Enabled = ActiveItems.Sum(i => i.Attendees.Count) > 0;
                menuItem_Context_Reply.Enabled = ownEvent && contextMenuEvent.OrganizerAddress != null;
                menuItem_Context_ReplyAll.Enabled = contextMenuEvent.OrganizerAddress != null ||
                                                    contextMenuEvent.Attendees.Any();

                var accountOfScheduleItem = contextMenuEvent.Folder.Account as ISchedulingAccount;
                if (accountOfScheduleItem != null && !accounts.Contains(accountOfScheduleItem))
                {
                    accounts.Add(accountOfScheduleItem);
                }

                readonlyAccount = contextMenuEvent.Folder.IsReadOnly;

                // The category item is hidden when the account does not support categories or the
                // folder is read-only; & evaluates both sides.
                menuItem_Context_Tag.Visible =
                    !accounts.Any(a => a.UnsupportedEventFields.HasFlag(UnsupportedFields.Categories)) &
                    !readonlyAccount;

                menuItem_Context_Tag.RefreshState();
            }
            else
            {
                menuItem_Context_Reply.Visible = menuItem_Context_ReplyAll.Visible = menuItem_Context_Forward.Visible =
                    menuItem_Context_Properties.Visible = menuItem_Context_SendEmail.Visible = false;

                menuItem_Context_SeparatorReplyForward.Visible = false;
            }

            // Attendee-status items are updated for ActiveItems whether or not there is a target.
            CommonOperations.ContextMenuAttendeeUpdateState(ActiveItems,
                menuItem_Context_Accepted, menuItem_Context_Declined, menuItem_Context_Tentative,
                menuItem_Context_Completed, menuItem_Context_InProgress,
                menuItem_Context_Separator7);
        }

        /// <summary>
        /// Passing null makes MoveOrCopyToFolder ask for the folder.
        /// </summary>
        private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
        {
            this.MoveToFolder(null);
        }

        private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
        {
            this.CopyToFolder(null);
        }

        /// <summary>
        /// The chosen advance is set on every active item, looping over a copy of the list; a
        /// failed save shows a warning.
        /// </summary>
        private void menuItem_Context_Reminder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem?.Tag is TimeSpan time)
            {
                try
                {
                    foreach (var item in new List<EventItem>(ActiveItems))
                    {
                        item.ReminderAdvance = time;
                    }
                }
                catch (OperationException ex)
                {
                    MessageBox.Show(this, ex.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void menuItem_Context_JoinOnlineMeeting_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null && contextMenuEvent.OnlineMeetingUri != null &&
                contextMenuEvent.IsOnlineMeeting)
            {
                UIUtils.OpenUrl(contextMenuEvent.OnlineMeetingUri);
            }
        }

        /// <summary>
        /// Clicking the parent item while no providers are listed opens the provider settings
        /// instead.
        /// </summary>
        private void menuItem_Context_ChangeToOnlineMeeting_Click(object sender, EventArgs e)
        {
            if (menuItem_Context_ChangeToOnlineMeeting.DropDownItems.Count == 0)
            {
                UIUtils.OpenOnlineMeetingProvidersSettings(true);
            }
        }

        /// <summary>
        /// Returns the bound mail account only when all active items share one account; none or a
        /// mix gives null.
        /// </summary>
        private MailAccount GetMailAccount()
        {
            var group = ActiveItems.GroupBy(i => i.Folder?.Account).ToArray();
            if (group.Length != 1)
            {
                return null;
            }

            return AccountUtils.GetBindingAccount<MailAccount>(group.First().Key);
        }

        /// <summary>
        /// The subject is formatted by the reply settings. The message is addressed to the
        /// organizer if that address parses from a mailto URI; otherwise an empty message opens
        /// from the event's mail account.
        /// </summary>
        private void menuItem_Context_Reply_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                var subject = BaseTextHelpers.GenerateReplySubject(contextMenuEvent.Summary,
                    Program.Settings.SubjectRepliesStyleOptions);

                var address = GetMailAddressFromUri(contextMenuEvent.OrganizerAddress);
                if (address != null)
                {
                    formSendMail.CreateNew(address, subject, string.Empty, AccountUtils.GetMailAccount(contextMenuEvent)).Show();
                }
                else
                {
                    formSendMail.CreateNew(string.Empty, AccountUtils.GetMailAccount(contextMenuEvent)).Show();
                }
            }
        }

        private void menuItem_Context_ReplyAll_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                var subject = BaseTextHelpers.GenerateReplySubject(
                    contextMenuEvent.Summary,
                    Program.Settings.SubjectRepliesStyleOptions);

                // Organizer first, then attendees; null addresses are dropped and duplicates are
                // removed.
                var addresses = new List<MailAddress> { GetMailAddressFromUri(contextMenuEvent.OrganizerAddress) };
                addresses.AddRange(from attendee in contextMenuEvent.Attendees
                                   select GetAttendeeMailAddress(attendee));

                formSendMail.CreateNew(addresses.Where(a => a != null).Cast<MailAddress>().Distinct().ToList(), subject, string.Empty, 
                    AccountUtils.GetMailAccount(contextMenuEvent)).Show();
            }
        }

        /// <summary>
        /// Forwards the event itself when it can be forwarded, otherwise sends it as iCalendar.
        /// </summary>
        private void menuItem_Context_Forward_Click(object sender, EventArgs e)
        {
            if (contextMenuEvent != null)
            {
                if (contextMenuEvent.CanForward())
                {
                    formSendMail.CreateForwardFromEvent(ParentForm, contextMenuEvent).Item2?.Show();
                }
                else
                {
                    menuItem_Context_ForwardAsiCal_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// With one item, subject and body come from it; with several, both are empty.
        /// </summary>
        private void menuItem_Context_ForwardAsiCal_Click(object sender, EventArgs e)
        {
            if (ActiveItems.Count() == 1)
            {
                var ev = ActiveItems.First();
                var subject = BaseTextHelpers.GenerateForwardSubject(ev.Summary,
                    Program.Settings.SubjectForwardsStyleOptions);

                CommonOperations.ForwardAsiCal(new List<IScheduleObject>(ActiveItems),
                    subject, ev.Description, GetMailAccount());
            }
            else
            {
                CommonOperations.ForwardAsiCal(new List<IScheduleObject>(ActiveItems),
                    string.Empty, string.Empty, GetMailAccount());
            }
        }

        private void menuItem_Context_SendEmail_Click(object sender, EventArgs e)
        {
            var attendees = new List<Attendee>();
            foreach (var item in ActiveItems)
            {
                attendees.AddRange(item.Attendees);
            }

            formSendMail.CreateNew(attendees.Select(GetAttendeeMailAddress).Where(a => a != null).Cast<MailAddress>().Distinct().ToList(),
                string.Empty, string.Empty, GetMailAccount()).Show();
        }

        /// <summary>
        /// Accepts only URIs whose original text starts with mailto: (case-sensitive) and whose
        /// remainder parses as a display address. Anything else, including null, gives null.
        /// </summary>
        private MailAddress GetMailAddressFromUri(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            var path = uri.OriginalString;
            if (path.StartsWith("mailto:") && MailAddress.TryCreateFromDisplay(path.Substring("mailto:".Length), out var address))
            {
                return address;
            }

            return null;
        }

        private MailAddress GetAttendeeMailAddress(Attendee attendee)
        {
            Uri uri = attendee.AttendeeAddress;
            return GetMailAddressFromUri(uri);
        }

        #endregion

        /// <summary>
        /// Replaces the selection with the event list's selection and announces the change.
        /// </summary>
        public void SynchronizeSelectedEventsWithEventList(controlEvents eventslist)
        {
            selectedEvents.Clear();
            foreach (EventItem itemevl in eventslist.SelectedItems)
            {
                selectedEvents.Add(itemevl);
            }
            OnSelectedEventsChanged(new EventArgs());
        }

        /// <summary>
        /// While the title box is visible, select-all applies to its text. Otherwise every cached
        /// event is selected and the view is notified.
        /// </summary>
        public void SelectAll()
        {
            if (!this.textBoxEdit.Visible)
            {
                this.selectedEvents.Clear();
                if (this.cachedEvents != null)
                {
                    foreach (EventItem itemev in this.cachedEvents)
                    {
                        this.selectedEvents.Add(itemev);
                    }
                }
                this.activeView.SelectedEventsChanged();
                this.Invalidate();
                this.OnSelectedEventsChanged(EventArgs.Empty);
            }
            else
            {
                this.textBoxEdit.SelectAll();
            }
        }

        /// <summary>
        /// Moves the date first so the view holds the event's day, then lets the view scroll to the
        /// event.
        /// </summary>
        public void GoToEvent(IEvent ev)
        {
            this.SelectedDate = ev.StartLocal;
            activeView.GoToEvent(ev);
        }

        #region Moving selected date
        /// <summary>
        /// Shifts the range forward. Past DateTime.MaxValue the addition throws
        /// ArgumentOutOfRangeException, and the range stays where it was.
        /// </summary>
        internal void IncreaseSelectedDateBy(TimeSpan span)
        {
            try
            {
                SetSelectedDate(this.selectedDateStart + span, this.selectedDateEnd + span);
            }
            catch (ArgumentOutOfRangeException)
            { 
               //Reached the end/start of the DateTime range
            }
        }

        internal void DecreaseSelectedDateBy(TimeSpan span)
        {
            try
            {
                SetSelectedDate(this.selectedDateStart - span, this.selectedDateEnd - span);
            }
            catch (ArgumentOutOfRangeException)
            {
                //Reached the end/start of the DateTime range
            }
        }
        #endregion

        #region Move / Copy / Cut / Paste / Delete
        /// <summary>
        /// Move and copy share MoveOrCopyToFolder; a null target makes it ask the user.
        /// </summary>
        public void MoveToFolder(Folder targetFolder)
        {
            MoveOrCopyToFolder(targetFolder, true);
        }

        public void CopyToFolder(Folder targetFolder)
        {
            MoveOrCopyToFolder(targetFolder, false);
        }

        /// <summary>
        /// Copy and cut act on the whole selection, and only when one exists.
        /// </summary>
        public void CopyToClipboard()
        {
            if (this.SelectedEvent != null)
            {
                CommonOperations.CopyToClipboard(selectedEvents, false);
            }
        }

        /// <summary>
        /// Pastes into a writable target folder at the selected date. Clipboard access errors
        /// arrive as ExternalException and show a message.
        /// </summary>
        public void PasteFromClipboard()
        {
            if (FolderNew != null && !FolderNew.IsReadOnly)
            {
                try
                {
                    ScheduleDataObject.PasteFromClipboard(FolderNew, SelectedDate, false);
                }
                catch (ExternalException)
                {
                    MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void CutToClipboard()
        {
            if (this.SelectedEvent != null)
            {
                CommonOperations.CopyToClipboard(selectedEvents, true);
            }
        }
        #endregion
        #region Printing Functions

        /// <summary>
        /// Both print paths collect the events as IEvent and go through the shared event printer
        /// with a table view.
        /// </summary>
        public void PrintSelected(bool printPreview)
        {
            Print(this.selectedEvents.Cast<IEvent>().ToList(), printPreview, true);
        }

        public void PrintAll(bool printPreview)
        {
            if (this.cachedEvents != null)
            {
                Print(this.cachedEvents.Cast<IEvent>().ToList(), printPreview, false);
            }
            else
            {
                Program.ErrorReporterFactory.Create().ReportException(
                    new NullReferenceException("cachedEvents is null" + (this.baseFolder == null ? " - baseFolder is null" : "")));
            }
        }

        private void Print(List<IEvent> items, bool printPreview, bool forceDetailview)
        {
            Printing.Event.EventPrinter.PrintMultiple(this, this, items, new Printing.Event.EventTableView(), printPreview);
        }

        /// <summary>
        /// Print-selected needs a selection, while print-all is always offered.
        /// </summary>
        public bool CanPrint
        {
            get { return this.selectedEvents.Count > 0; }
        }

        public bool CanPrintAll
        {
            get { return true; }
        }

        #endregion


        /// <summary>
        /// From the menu with the target inside the selection, or from elsewhere, saves the
        /// selection: one item, or many, each replaced by its parent when it has one. From the menu
        /// with an unselected target, saves just that target.
        /// </summary>
        public void SaveAs(bool fromContextMenu)
        {
            if ((contextMenuEvent != null && SelectedEvents.Contains(contextMenuEvent)) || !fromContextMenu)
            {
                if (SelectedEvents.Count == 1)
                {
                    IScheduleObject item = SelectedEvent;
                    if (item != null)
                    {
                        CommonOperations.SaveAs(
                            this,
                            item.ParentItem as IScheduleObject ?? item);
                    }
                }
                else if (SelectedEvents.Count > 1)
                {
                    CommonOperations.SaveAs(
                        this,
                        SelectedEvents.Select(
                            item => item.ParentItem as IEvent ?? item));
                }
            }
            else if (contextMenuEvent != null)
            {
                CommonOperations.SaveAs(
                    this,
                    contextMenuEvent.ParentItem as IScheduleObject ??
                    contextMenuEvent);
            }
        }

        #region Getters / Setters

        /// <summary>
        /// Unread is not tracked (-1); total is -1 when there is no cached view.
        /// </summary>
        public void GetItemsCount(out int unread, out int total)
        {
            unread = -1;
            total = this.cachedEvents != null ? this.cachedEvents.Count : -1;
        }

        #endregion

        public void GoToToday()
        {
            this.activeView.GoToToday();
        }

        /// <summary>
        /// Ignored when nothing changes or when end precedes start. Otherwise the range goes to the
        /// active view rather than into the fields.
        /// </summary>
        public void SetSelectedDate(DateTime start, DateTime end)
        {
            if (start != selectedDateStart || end != selectedDateEnd)
            {
                if (end < start)
                {
                    return;
                }
                activeView.SelectedDateChanged(start, end);
            }
        }

        /// <summary>
        /// Stores the range directly, repaints and raises SelectedDateChanged, under the same rules
        /// as SetSelectedDate.
        /// </summary>
        internal void SetSelectedDateInternal(DateTime start, DateTime end)
        {
            if (start != selectedDateStart || end != selectedDateEnd)
            {
                if (end < start)
                {
                    return;
                }
                selectedDateStart = start;
                selectedDateEnd = end;
                Invalidate();
                SelectedDateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// WHEN A CALENDAR'S DIFFERENT VISIBLE COMPONENTS ARE SET BY SCROLLING TO THE CURRENT TIME OR BY MOUSEWHEEL
        /// WHOSE ONLY CALCULATIONS DON'T AFFECT THE SELECTED DATE , THE ONLY WAY TO REPAINT IS TO INVALIDATE IT'S RECTANGLE
        /// WE SIMPLY WRAP THE FUNCTION CALL IN A FUNCTION FOR BETTER CLARITY
        /// </summary>
        internal void VisibleRangeUpdated()
        {
            Invalidate();
            SelectedDateChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Updating related

        /// <summary>
        /// Begins an update on every selected event and counts one more level of nesting.
        /// </summary>
        public void SelectedEventsBeginUpdate()
        {
            foreach (var item in new List<EventItem>(this.SelectedEvents))
            {
                item.BeginUpdate();
            }
            beginUpdateCount++;
        }

        /// <summary>
        /// Unwinds every level, calling EndUpdate on each selected event once per level. Save
        /// failures show a message and a repaint, and the loop continues.
        /// </summary>
        public void SelectedEventsEndUpdate()
        {
            while (beginUpdateCount > 0)
            {
                beginUpdateCount--;
                foreach (var item in new List<EventItem>(this.SelectedEvents))
                {
                    try
                    {
                        item.EndUpdate();
                    }
                    catch (CanUpdateItemFailedException ex)
                    {
                        MessageBox.Show(ex.Message, Resources.UI.Controls_base.EventUpdateFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Invalidate();
                    }
                    catch(OperationException ex)
                    {
                        MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Invalidate();
                    }
                }
            }

            // The saved popup postponed by edits during the update appears once here.
            if (pendingSelectedEventChanged)
            {
                SelectedEventChanged();
                pendingSelectedEventChanged = false;
            }
        }

        #endregion

        #region Category groups related

        /// <summary>
        /// Popups for a saved event, a deleted event (with undo) and a deleted occurrence.
        /// </summary>
        internal void SelectedEventChanged()
        {
            RunAnimation(Resources.UI.Controls_base.EventSaved);
        }

        internal void EventDeleted()
        {
            RunAnimation(Resources.UI.Controls_base.EventDeleted, true);
        }

        internal void OccurrenceDeleted()
        {
            RunAnimation(Resources.UI.Controls_base.OccurrenceDeleted);
        }

        /// <summary>
        /// Requires a selected event. The saved popup appears now or, inside an update, after
        /// SelectedEventsEndUpdate.
        /// </summary>
        internal void SetLocalStartForSelectedEvent(DateTime localStart)
        {
            SelectedEvent.StartLocal = localStart;
            if (beginUpdateCount == 0)
            {
                SelectedEventChanged();
            }
            else
            {
                pendingSelectedEventChanged = true;
            }
        }

        internal void SetLocalEndForSelectedEvent(DateTime localEnd)
        {
            SelectedEvent.EndLocal = localEnd;
            if (beginUpdateCount == 0)
            {
                SelectedEventChanged();
            }
            else
            {
                pendingSelectedEventChanged = true;
            }
        }

        internal void SetStartAndEndLocalForSelectedEvent(DateTime localStart, DateTime localEnd)
        {
            SelectedEvent.SetStartAndEndLocal(localStart, localEnd);
            if (beginUpdateCount == 0)
            {
                SelectedEventChanged();
            }
            else
            {
                pendingSelectedEventChanged = true;
            }
        }

        #endregion

        /// <summary>
        /// Runs only in day/week view. It ticks every 10 s for 1 shown hour, every 30 s for up to 3
        /// hours, and every 60 s otherwise.
        /// </summary>
        private void SetMinuteTimer()
        {
            if (this.activeView == weekCalendarView)
            {
                this.timerMinute.Enabled = true;

                if (this.ShownHours <= 1)
                {
                    this.timerMinute.Interval = 10000;
                }
                else if (this.ShownHours <= 3)
                {
                    this.timerMinute.Interval = 30000;
                }
                else
                {
                    this.timerMinute.Interval = 60000;
                }
            }
            else
            {
                this.timerMinute.Enabled = false;
            }
        }

        /// <summary>
        /// Same as DeleteSelected for a single given event, but without the read-only folder check.
        /// </summary>
        private void deleteEvent(EventItem item, bool permanently, bool noConfirmation)
        {
            if (item != null)
            {
                balloonManager.HideBalloon();
                var result = UIUtils.DeleteItemsWithUndo(new EventItem[] { item }, permanently, noConfirmation, ParentForm);

                if ((result & UIUtils.DeleteItemsResult.ItemsDeleted) != 0)
                {
                    EventDeleted();
                }
                else if ((result & UIUtils.DeleteItemsResult.OccurrenceChanged) != 0)
                {
                    OccurrenceDeleted();
                }
            }
        }

        #region IScheduleObjectCommandTarget Members
        /// <summary>
        /// Moves or copies selected items to a given folder.
        /// </summary>
        /// <param name="targetFolder">A folder to move or copy selected items to, or <c>null</c>.</param>
        /// <remarks>If a folder is passed as <c>null</c>, a dialog will be shown to select a folder.</remarks>
        private void MoveOrCopyToFolder(Folder targetFolder, bool move)
        {
            // Sorts the selection into plain events to move or copy, new non-recurring copies of
            // chosen occurrences, and originals to delete when moving.
            var selectedEvents = new List<EventItem>();
            var newEvents = new List<EventItem>();
            var toRemove = new List<EventItem>();

            foreach (var item in this.SelectedEvents)
            {
                // Each recurring item asks separately. Yes makes a standalone copy and, when
                // moving, marks the original for removal; No uses the parent series; Cancel aborts
                // the whole operation.
                if (item.Type == RecurringItemType.Occurrence ||
                    item.Type == RecurringItemType.Master)
                {
                    var result = CommonOperations.ShowPasteRecurringObjectDialog<EventItem>();

                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }

                    if (result == DialogResult.Yes)
                    {
                        var newEvent = CommonOperations.CreateNonrecurring(item, item.Folder);
                        newEvents.Add(newEvent);

                        if (move)
                        {
                            toRemove.Add(item);
                        }
                    }
                    else
                    {
                        if (item.ParentItem is EventItem parent)
                        {
                            selectedEvents.Add(parent);
                        }
                    }
                }
                else
                {
                    selectedEvents.Add(item);
                }
            }

            // Nothing to do when the choices left no item.
            if (selectedEvents.Count == 0 && newEvents.Count == 0)
            {
                return;
            }

            if (targetFolder == null)
            {
                // The dialog starts at the last event folder chosen. Closing it without a folder
                // leaves targetFolder null and ends the operation.
                using (var dlg = new formSelectFolder(formSelectFolder.LastSelectedEventFolder, FolderType.Calendar,
                    false, false))
                {
                    if ((dlg.ShowDialog(this.TopLevelControl) == DialogResult.OK) &&
                        (dlg.SelectedFolder != null))
                    {
                        targetFolder = dlg.SelectedFolder;
                    }
                }
            }

            if (targetFolder != null)
            {
                try
                {
                    // Move: plain events go through an undoable move command. Standalone copies
                    // are added, and marked originals are removed per source folder, in a long
                    // operation.
                    if (move)
                    {
                        Program.MoveToFolderHistory.AddOrMoveToTop(FolderType.Calendar, targetFolder);

                        if (selectedEvents.Count > 0)
                        {
                            var command = Commands.BaseMoveToFolderCommandFactory.Create(selectedEvents, targetFolder, null, Program.AccountManager, Program.Settings, Program.LongOperationService);
                            command.SetUndoIfPossibleAndExecute();
                        }

                        FormLongOperation.InitOperation(Resources.UI.Forms.MovingItems, cancellationToken =>
                        {
                            if (newEvents.Count > 0)
                            {
                                targetFolder.EventItems.AddRange(newEvents, cancellationToken);
                            }

                            if (toRemove.Count > 0)
                            {
                                foreach (var group in toRemove.GroupBy(e => e.Folder).ToList())
                                {
                                    group.Key.EventItems.RemoveRange(group, cancellationToken);
                                }
                            }
                        });
                    }
                    else
                    {
                        // Copy: plain events are copied per source folder, then the standalone
                        // copies are added.
                        Program.CopyToFolderHistory.AddOrMoveToTop(FolderType.Calendar, targetFolder);
                        FormLongOperation.InitOperation(Resources.UI.Forms.CopyingItems, cancellationToken =>
                        {
                            if (selectedEvents.Count > 0)
                            {
                                foreach (var group in selectedEvents.GroupBy(e => e.Folder).ToList())
                                {
                                    group.Key.EventItems.CopyRange(group, targetFolder, cancellationToken);
                                }
                            }

                            if (newEvents.Count > 0)
                            {
                                targetFolder.EventItems.AddRange(newEvents, cancellationToken);
                            }
                        });
                    }
                }
                catch (TargetInvocationException ex)
                {
                    // Operation failures that arrive wrapped in TargetInvocationException show as
                    // a warning; any other inner exception is rethrown.
                    if (ex.InnerException is OperationException opEx)
                    {
                        MessageBox.Show(opEx.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }
        #endregion

        #region IUIDispatcher Members

        /// <summary>
        /// Posts the delegate to the UI thread and runs it inside BeginUpdate/EndUpdate of the
        /// active view.
        /// </summary>
        void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
        {
            Marshalling.SafeBeginInvoke(this, () =>
            {
                BeginUpdate();
                methodDelegate.DynamicInvoke(parameters);
                EndUpdate();
            });
        }

        /// <summary>
        /// True when the caller is already on the UI thread.
        /// </summary>
        bool IUIDispatcher.CheckAccess()
        {
            return !Marshalling.SafeInvokeRequired(this);
        }

        #endregion

        /// <summary>
        /// Sets the effect. If this control started the drag, the view starts moving the event, and
        /// on macOS the view also gets a mouse enter.
        /// </summary>
        private void controlCalendar_DragEnter(object sender, DragEventArgs e)
        {
            UpdateDragDropEffect(e);

            if (currentDragData == e.Data)
            {
                this.activeView.StartMoving();
            }

            if (IsMacDnDInProgress)
            {
                this.activeView.MouseEnter(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// On macOS, leaving during a drag is handled like a mouse leave, and the view switches
        /// from moving to drag.
        /// </summary>
        private void controlCalendar_DragLeave(object sender, EventArgs e)
        {
            if (IsMacDnDInProgress)
            {
                this.activeView.MouseLeave(sender, EventArgs.Empty);
                this.activeView.SwitchFromMovingToDrag();
            }
        }

        /// <summary>
        /// On macOS the drag position is replayed as a left-button MouseMove so the view can track
        /// the moved event.
        /// </summary>
        private void controlCalendar_DragOver(object sender, DragEventArgs e)
        {
            UpdateDragDropEffect(e);

            if (IsMacDnDInProgress)
            {
                var pos = this.PointToClient(new Point(e.X, e.Y));
                controlCalendar_MouseMove(sender, new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0));
            }
        }

        /// <summary>
        /// On macOS the drop finishes the move like a mouse up, and nothing is pasted. Elsewhere
        /// the dropped data is offered to each paste helper, with the time and all-day flag found
        /// under the drop point.
        /// </summary>
        private void controlCalendar_DragDrop(object sender, DragEventArgs e)
        {
            if (IsMacDnDInProgress)
            {
                var pos = this.PointToClient(new Point(e.X, e.Y));
                controlCalendar_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0));
                return;
            }

            if (this.FolderNew != null)
            {
                var time = this.activeView.GetDateTimeAt(this.PointToClient(new Point(e.X, e.Y)), out var isAllDay);

                MailDataObject.PasteFromDataObject(e.Data, this.FolderNew);
                ScheduleDataObject.PasteFromDataObject(e.Data, this.FolderNew, time, isAllDay);
                ContactDataObject.PasteFromDataObject(e.Data, this.FolderNew);
                MailAttachmentDataObject.PasteFromDataObject(e.Data, this.FolderNew);
            }
        }

        /// <summary>
        /// True only during a DoDragDrop started here on macOS.
        /// </summary>
        internal bool IsMacDnDInProgress { get; private set; }

        /// <summary>
        /// Hides the balloon and records the drag. In finally it ends the item updates, reports
        /// errors silently, tells the view the result and clears the drag state, even when the drag
        /// throws.
        /// </summary>
        public DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            balloonManager.HideBalloon();

            DragDropEffects result = DragDropEffects.None;

            // Only on macOS is the data read as a schedule object, so only there are its events
            // put into update mode for the whole drag.
            var scheduleData = (OperatingSystem.IsMacOS() ? data : null) as ScheduleDataObject;
            var scheduleItems = scheduleData?.GetData("ScheduleItems") as List<IScheduleObject>;

            try
            {
                IsMacDnDInProgress = OperatingSystem.IsMacOS();
                currentDragData = data;

                scheduleItems?.ForEach(x => (x as EventItem)?.BeginUpdate());

                result = base.DoDragDrop(data, allowedEffects);
                return result;
            }
            catch
            {
                result = DragDropEffects.None;
                throw;
            }
            finally
            {
                scheduleItems?.ForEach(x =>
                {
                    try
                    {
                        (x as EventItem)?.EndUpdate();
                    }
                    catch (Exception ex)
                    {
                        ReportError(ex);
                    }
                });

                try
                {
                    OnDragDropFinished(data, result);
                }
                catch (Exception ex)
                {
                    ReportError(ex);
                }

                currentDragData = null;
                IsMacDnDInProgress = false;
            }
        }

        /// <summary>
        /// Reports the exception silently, without showing UI.
        /// </summary>
        internal static void ReportError(Exception ex)
        {
            Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Silent);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            this.activeView.QueryContinueDrag(qcdevent);
        }

        protected virtual void OnDragDropFinished(object data, DragDropEffects result)
        {
            this.activeView.OnDragDropFinished(data, result);
        }

        /// <summary>
        /// Files and mail attachments are copied into a writable target folder. Other data is moved
        /// when its item types match the folder type, or copied with the Ctrl bit (8) of KeyState.
        /// Task items dropped on a task folder are copied; other data gets None.
        /// </summary>
        private void UpdateDragDropEffect(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || MailAttachmentDataObject.IsMailAttachmentDataObject(e.Data))
            {
                if (FolderNew != null && !FolderNew.IsReadOnly)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            else
            {
                if (FolderNew != null && !FolderNew.IsReadOnly)
                {
                    // WithItems is masked out so that only the folder's item kind is compared with
                    // the data's item types.
                    var folderType = FolderNew.Type & ~FolderType.WithItems;
                    var dataTypes = MailDataObject.GetCompatibleItemTypes(e.Data) | ScheduleDataObject.GetCompatibleItemTypes(e.Data) | ContactDataObject.GetCompatibleItemTypes(e.Data);

                    if (((ItemType)folderType & dataTypes) != 0)
                    {
                        e.Effect = ((e.KeyState & 8) != 0) ? DragDropEffects.Copy : DragDropEffects.Move;
                        return;
                    }
                    else if ((folderType & (FolderType.Task_Personal | FolderType.Task_Shared)) != 0 && (dataTypes & ItemType.Task) != 0)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }

                e.Effect = DragDropEffects.None;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for the timers and tool tip; Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBoxExCalendar textBoxEdit;
        public ControlVScrollBar scrollBar;
        private ContextMenuStripEx menuContext;
        private ToolStripMenuItemEx menuItem_Context_NewEvent;
        private ToolStripMenuItemEx menuItem_Context_NewAllDayEvent;
        private ToolStripSeparator menuItem_Context_Separator1;
        private ToolStripMenuItemEx menuItem_Context_Today;
        private ToolStripMenuItemEx menuItem_Context_GoToDate;
        private ToolStripSeparator menuItem_Context_Separator7;
        private ToolStripMenuItemEx menuItem_Context_Preferences;
        private ToolStripMenuItemEx menuItem_Context_Delete;
        private ToolStripSeparator menuItem_Context_Separator3;
        /// <summary>
        /// Drives repainting of the current time; SetMinuteTimer sets its interval and enables it
        /// only in day/week view.
        /// </summary>
        private System.Windows.Forms.Timer timerMinute;
        /// <summary>
        /// No Interval is set, so the first tick comes after the WinForms default of 100 ms. Its
        /// handler then aims the timer at the next midnight.
        /// </summary>
        private System.Windows.Forms.Timer timerMidnight;
        /// <summary>
        /// Ticks every 30 ms for touch scrolling and is stopped whenever the view type changes.
        /// </summary>
        internal System.Windows.Forms.Timer timerTouchScroll;
        private ToolStripMenuItemEx menuItem_Context_SaveAs;
        private ToolStripMenuItemEx menuItem_Context_ShowAsICalendar;
        private ToolStripMenuItemEx menuItem_Context_Open;
        private ToolStripSeparator menuItem_Context_Separator4;
        private ToolStripCategorize menuItem_Context_Tag;
        private ToolStripMenuItemEx menuItem_Context_Accepted;
        private ToolStripMenuItemEx menuItem_Context_Declined;
        private ToolStripMenuItemEx menuItem_Context_Tentative;
        private ToolStripMenuItemEx menuItem_Context_Completed;
        private ToolStripMenuItemEx menuItem_Context_InProgress;
        private ToolStripSeparator menuItem_Context_Separator8;
        private ToolStripMenuItemEx menuItem_Context_Print;
        private ToolStripMenuItemEx menuItem_Context_PrintSelected;
        private ToolStripSeparator menuItem_Context_Separator6;
        private ToolStripMenuItemEx menuItem_Context_MoveToFolder;
        private ToolStripMenuItemEx menuItem_Context_CopyToFolder;
        private ToolStripMenuItemEx menuItem_Context_ShowAs;
        private ToolStripMenuItemEx menuItem_Context_Private;
        private ToolStripMenuItemEx menuItem_Context_ShowAs_Free;
        private ToolStripMenuItemEx menuItem_Context_ShowAs_Tentative;
        private ToolStripMenuItemEx menuItem_Context_ShowAs_Busy;
        private ToolStripMenuItemEx menuItem_Context_ShowAs_OutOfOffice;
        private ToolStripMenuItemEx menuItem_Context_InviteAttendees;
        internal ToolTip toolTip;
        private ToolStripMenuItemEx menuItem_Context_Reminder;
        private ToolStripSeparator menuItem_Context_Separator2;
        private ToolStripSeparator menuItem_Context_Separator5;
        private ControlAnimatedPopUp eventSavedPopup;
        private ToolStripSeparator menuItem_Context_SeparatorOnlineMeeting;
        private ToolStripMenuItemEx menuItem_Context_ChangeToOnlineMeeting;
        private ToolStripMenuItemEx menuItem_Context_JoinOnlineMeeting;
        private ToolStripSeparator menuItem_Context_SeparatorReplyForward;
        private ToolStripMenuItemEx menuItem_Context_Reply;
        private ToolStripMenuItemEx menuItem_Context_ReplyAll;
        private ToolStripMenuItemEx menuItem_Context_Forward;
        private ToolStripMenuItemEx menuItem_Context_ForwardAsiCal;
        private ToolStripMenuItemEx menuItem_Context_SendEmail;
        private ToolStripMenuItemEx menuItem_Context_Forward_Forward;
        private ToolStripMenuItemEx menuItem_Context_Properties;

        /// <summary>
        /// Builds the context menu in display order, hooks every item's click handler, configures
        /// the timers, title text box and scrollbar, and wires the control's events to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlCalendar));
            this.menuContext = new ContextMenuStripEx(this.components);
            this.menuItem_Context_Open = new ToolStripMenuItemEx();
            this.menuItem_Context_NewEvent = new ToolStripMenuItemEx();
            this.menuItem_Context_NewAllDayEvent = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator1 = new ToolStripSeparator();
            this.menuItem_Context_Tag = new ToolStripCategorize();
            this.menuItem_Context_Private = new ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs = new ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Free = new ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Tentative = new ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Busy = new ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_OutOfOffice = new ToolStripMenuItemEx();
            this.menuItem_Context_Reminder = new ToolStripMenuItemEx();
            this.menuItem_Context_InviteAttendees = new ToolStripMenuItemEx();
            this.menuItem_Context_SeparatorReplyForward = new ToolStripSeparator();
            this.menuItem_Context_Reply = new ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll = new ToolStripMenuItemEx();
            this.menuItem_Context_Forward = new ToolStripMenuItemEx();
            this.menuItem_Context_ForwardAsiCal = new ToolStripMenuItemEx();
            this.menuItem_Context_Forward_Forward = new ToolStripMenuItemEx();
            this.menuItem_Context_SendEmail = new ToolStripMenuItemEx();
            this.menuItem_Context_SeparatorOnlineMeeting = new ToolStripSeparator();
            this.menuItem_Context_ChangeToOnlineMeeting = new ToolStripMenuItemEx();
            this.menuItem_Context_JoinOnlineMeeting = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator2 = new ToolStripSeparator();
            this.menuItem_Context_SaveAs = new ToolStripMenuItemEx();
            this.menuItem_Context_Delete = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator3 = new ToolStripSeparator();
            this.menuItem_Context_MoveToFolder = new ToolStripMenuItemEx();
            this.menuItem_Context_CopyToFolder = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator4 = new ToolStripSeparator();
            this.menuItem_Context_Print = new ToolStripMenuItemEx();
            this.menuItem_Context_PrintSelected = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator5 = new ToolStripSeparator();
            this.menuItem_Context_ShowAsICalendar = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator6 = new ToolStripSeparator();
            this.menuItem_Context_Today = new ToolStripMenuItemEx();
            this.menuItem_Context_GoToDate = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator7 = new ToolStripSeparator();
            this.menuItem_Context_Accepted = new ToolStripMenuItemEx();
            this.menuItem_Context_Declined = new ToolStripMenuItemEx();
            this.menuItem_Context_Tentative = new ToolStripMenuItemEx();
            this.menuItem_Context_Completed = new ToolStripMenuItemEx();
            this.menuItem_Context_InProgress = new ToolStripMenuItemEx();
            this.menuItem_Context_Separator8 = new ToolStripSeparator();
            this.menuItem_Context_Preferences = new ToolStripMenuItemEx();
            this.timerMinute = new System.Windows.Forms.Timer(this.components);
            this.timerMidnight = new System.Windows.Forms.Timer(this.components);
            this.timerTouchScroll = new System.Windows.Forms.Timer(this.components);
            this.textBoxEdit = new TextBoxExCalendar();
            this.scrollBar = new ControlVScrollBar();
            this.toolTip = new ToolTip(this.components);
            this.eventSavedPopup = new ControlAnimatedPopUp();
            this.menuItem_Context_Properties = new ToolStripMenuItemEx();
            this.menuContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuContext
            // 
            this.menuContext.Items.AddRange(new ToolStripItem[] {
            this.menuItem_Context_Open,
            this.menuItem_Context_NewEvent,
            this.menuItem_Context_NewAllDayEvent,
            this.menuItem_Context_Separator1,
            this.menuItem_Context_Tag,
            this.menuItem_Context_Private,
            this.menuItem_Context_ShowAs,
            this.menuItem_Context_Reminder,
            this.menuItem_Context_InviteAttendees,
            this.menuItem_Context_SeparatorReplyForward,
            this.menuItem_Context_SendEmail,
            this.menuItem_Context_Reply,
            this.menuItem_Context_ReplyAll,
            this.menuItem_Context_Forward,
            this.menuItem_Context_SeparatorOnlineMeeting,
            this.menuItem_Context_ChangeToOnlineMeeting,
            this.menuItem_Context_JoinOnlineMeeting,
            this.menuItem_Context_Separator2,
            this.menuItem_Context_SaveAs,
            this.menuItem_Context_Delete,
            this.menuItem_Context_Separator3,
            this.menuItem_Context_MoveToFolder,
            this.menuItem_Context_CopyToFolder,
            this.menuItem_Context_Separator4,
            this.menuItem_Context_Print,
            this.menuItem_Context_PrintSelected,
            this.menuItem_Context_Separator5,
            this.menuItem_Context_Properties,
            this.menuItem_Context_ShowAsICalendar,
            this.menuItem_Context_Separator6,
            this.menuItem_Context_Today,
            this.menuItem_Context_GoToDate,
            this.menuItem_Context_Separator7,
            this.menuItem_Context_Accepted,
            this.menuItem_Context_Declined,
            this.menuItem_Context_Tentative,
            this.menuItem_Context_Completed,
            this.menuItem_Context_InProgress,
            this.menuItem_Context_Separator8,
            this.menuItem_Context_Preferences});
            this.menuContext.Name = "contextMenuStrip";
            resources.ApplyResources(this.menuContext, "menuContext");
            this.menuContext.Opening += new CancelEventHandler(this.menuContext_Opening);
            // 
            // menuItem_Context_Open
            // 
            this.menuItem_Context_Open.Name = "menuItem_Context_Open";
            resources.ApplyResources(this.menuItem_Context_Open, "menuItem_Context_Open");
            this.menuItem_Context_Open.Click += new EventHandler(this.menuItem_Context_Open_Click);
            // 
            // menuItem_Context_NewEvent
            // 
            this.menuItem_Context_NewEvent.Name = "menuItem_Context_NewEvent";
            resources.ApplyResources(this.menuItem_Context_NewEvent, "menuItem_Context_NewEvent");
            this.menuItem_Context_NewEvent.Click += new EventHandler(this.newEventToolStripMenuItem_Click);
            // 
            // menuItem_Context_NewAllDayEvent
            // 
            this.menuItem_Context_NewAllDayEvent.Name = "menuItem_Context_NewAllDayEvent";
            resources.ApplyResources(this.menuItem_Context_NewAllDayEvent, "menuItem_Context_NewAllDayEvent");
            this.menuItem_Context_NewAllDayEvent.Click += new EventHandler(this.newAllDayEventToolStripMenuItem_Click);
            // 
            // menuItem_Context_Separator1
            // 
            this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
            resources.ApplyResources(this.menuItem_Context_Separator1, "menuItem_Context_Separator1");
            // 
            // menuItem_Context_Tag
            // 
            this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
            resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
            this.menuItem_Context_Tag.UseActiveItems = false;
            // 
            // menuItem_Context_Private
            // 
            this.menuItem_Context_Private.Name = "menuItem_Context_Private";
            resources.ApplyResources(this.menuItem_Context_Private, "menuItem_Context_Private");
            this.menuItem_Context_Private.Click += new EventHandler(this.menuItem_Context_Private_Click);
            // 
            // menuItem_Context_ShowAs
            // 
            this.menuItem_Context_ShowAs.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuItem_Context_ShowAs_Free,
            this.menuItem_Context_ShowAs_Tentative,
            this.menuItem_Context_ShowAs_Busy,
            this.menuItem_Context_ShowAs_OutOfOffice});
            this.menuItem_Context_ShowAs.Name = "menuItem_Context_ShowAs";
            resources.ApplyResources(this.menuItem_Context_ShowAs, "menuItem_Context_ShowAs");
            // 
            // menuItem_Context_ShowAs_Free
            // 
            this.menuItem_Context_ShowAs_Free.Name = "menuItem_Context_ShowAs_Free";
            resources.ApplyResources(this.menuItem_Context_ShowAs_Free, "menuItem_Context_ShowAs_Free");
            this.menuItem_Context_ShowAs_Free.Click += new EventHandler(this.menuItem_Context_ShowAs_Free_Click);
            // 
            // menuItem_Context_ShowAs_Tentative
            // 
            this.menuItem_Context_ShowAs_Tentative.Name = "menuItem_Context_ShowAs_Tentative";
            resources.ApplyResources(this.menuItem_Context_ShowAs_Tentative, "menuItem_Context_ShowAs_Tentative");
            this.menuItem_Context_ShowAs_Tentative.Click += new EventHandler(this.menuItem_Context_ShowAs_Tentative_Click);
            // 
            // menuItem_Context_ShowAs_Busy
            // 
            this.menuItem_Context_ShowAs_Busy.Name = "menuItem_Context_ShowAs_Busy";
            resources.ApplyResources(this.menuItem_Context_ShowAs_Busy, "menuItem_Context_ShowAs_Busy");
            this.menuItem_Context_ShowAs_Busy.Click += new EventHandler(this.menuItem_Context_ShowAs_Busy_Click);
            // 
            // menuItem_Context_ShowAs_OutOfOffice
            // 
            this.menuItem_Context_ShowAs_OutOfOffice.Name = "menuItem_Context_ShowAs_OutOfOffice";
            resources.ApplyResources(this.menuItem_Context_ShowAs_OutOfOffice, "menuItem_Context_ShowAs_OutOfOffice");
            this.menuItem_Context_ShowAs_OutOfOffice.Click += new EventHandler(this.menuItem_Context_ShowAs_OutOfOffice_Click);
            // 
            // menuItem_Context_Reminder
            // 
            this.menuItem_Context_Reminder.Name = "menuItem_Context_Reminder";
            resources.ApplyResources(this.menuItem_Context_Reminder, "menuItem_Context_Reminder");
            this.menuItem_Context_Reminder.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.menuItem_Context_Reminder_DropDownItemClicked);
            // 
            // menuItem_Context_InviteAttendees
            // 
            this.menuItem_Context_InviteAttendees.Name = "menuItem_Context_InviteAttendees";
            resources.ApplyResources(this.menuItem_Context_InviteAttendees, "menuItem_Context_InviteAttendees");
            this.menuItem_Context_InviteAttendees.Click += new EventHandler(this.menuItem_Context_InviteAttendees_Click);
            // 
            // menuItem_Context_SeparatorReplyForward
            // 
            this.menuItem_Context_SeparatorReplyForward.Name = "menuItem_Context_SeparatorReplyForward";
            resources.ApplyResources(this.menuItem_Context_SeparatorReplyForward, "menuItem_Context_SeparatorReplyForward");
            // 
            // menuItem_Context_Reply
            // 
            this.menuItem_Context_Reply.Name = "menuItem_Context_Reply";
            resources.ApplyResources(this.menuItem_Context_Reply, "menuItem_Context_Reply");
            this.menuItem_Context_Reply.Click += new EventHandler(this.menuItem_Context_Reply_Click);
            // 
            // menuItem_Context_ReplyAll
            // 
            this.menuItem_Context_ReplyAll.Name = "menuItem_Context_ReplyAll";
            resources.ApplyResources(this.menuItem_Context_ReplyAll, "menuItem_Context_ReplyAll");
            this.menuItem_Context_ReplyAll.Click += new EventHandler(this.menuItem_Context_ReplyAll_Click);
            // 
            // menuItem_Context_Forward
            // 
            this.menuItem_Context_Forward.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuItem_Context_Forward_Forward,
            this.menuItem_Context_ForwardAsiCal});
            this.menuItem_Context_Forward.Name = "menuItem_Context_Forward";
            resources.ApplyResources(this.menuItem_Context_Forward, "menuItem_Context_Forward");
            this.menuItem_Context_Forward.Click += new EventHandler(this.menuItem_Context_Forward_Click);
            // 
            // menuItem_Context_Forward_Forward
            // 
            this.menuItem_Context_Forward_Forward.Name = "menuItem_Context_Forward_Forward";
            resources.ApplyResources(this.menuItem_Context_Forward_Forward, "menuItem_Context_Forward_Forward");
            this.menuItem_Context_Forward_Forward.Click += new EventHandler(this.menuItem_Context_Forward_Click);
            // 
            // menuItem_Context_ForwardAsiCal
            // 
            this.menuItem_Context_ForwardAsiCal.Name = "menuItem_Context_ForwardAsiCal";
            resources.ApplyResources(this.menuItem_Context_ForwardAsiCal, "menuItem_Context_ForwardAsiCal");
            this.menuItem_Context_ForwardAsiCal.Click += new EventHandler(this.menuItem_Context_ForwardAsiCal_Click);
            // 
            // menuItem_Context_SendEmail
            // 
            this.menuItem_Context_SendEmail.Name = "menuItem_Context_SendEmail";
            resources.ApplyResources(this.menuItem_Context_SendEmail, "menuItem_Context_SendEmail");
            this.menuItem_Context_SendEmail.Click += new EventHandler(this.menuItem_Context_SendEmail_Click);
            // 
            // menuItem_Context_SeparatorOnlineMeeting
            // 
            this.menuItem_Context_SeparatorOnlineMeeting.Name = "menuItem_Context_SeparatorOnlineMeeting";
            resources.ApplyResources(this.menuItem_Context_SeparatorOnlineMeeting, "menuItem_Context_SeparatorOnlineMeeting");
            // 
            // menuItem_Context_ChangeToOnlineMeeting
            // 
            this.menuItem_Context_ChangeToOnlineMeeting.Name = "menuItem_Context_ChangeToOnlineMeeting";
            resources.ApplyResources(this.menuItem_Context_ChangeToOnlineMeeting, "menuItem_Context_ChangeToOnlineMeeting");
            this.menuItem_Context_ChangeToOnlineMeeting.Click += new EventHandler(this.menuItem_Context_ChangeToOnlineMeeting_Click);
            // 
            // menuItem_Context_JoinOnlineMeeting
            // 
            this.menuItem_Context_JoinOnlineMeeting.Name = "menuItem_Context_JoinOnlineMeeting";
            resources.ApplyResources(this.menuItem_Context_JoinOnlineMeeting, "menuItem_Context_JoinOnlineMeeting");
            this.menuItem_Context_JoinOnlineMeeting.Click += new EventHandler(this.menuItem_Context_JoinOnlineMeeting_Click);
            // 
            // menuItem_Context_Separator2
            // 
            this.menuItem_Context_Separator2.Name = "menuItem_Context_Separator2";
            resources.ApplyResources(this.menuItem_Context_Separator2, "menuItem_Context_Separator2");
            // 
            // menuItem_Context_SaveAs
            // 
            this.menuItem_Context_SaveAs.Name = "menuItem_Context_SaveAs";
            resources.ApplyResources(this.menuItem_Context_SaveAs, "menuItem_Context_SaveAs");
            this.menuItem_Context_SaveAs.Click += new EventHandler(this.menuItem_Context_SaveAs_Click);
            // 
            // menuItem_Context_Delete
            // 
            this.menuItem_Context_Delete.Name = "menuItem_Context_Delete";
            resources.ApplyResources(this.menuItem_Context_Delete, "menuItem_Context_Delete");
            this.menuItem_Context_Delete.Click += new EventHandler(this.deleteToolStripMenu_Click);
            // 
            // menuItem_Context_Separator3
            // 
            this.menuItem_Context_Separator3.Name = "menuItem_Context_Separator3";
            resources.ApplyResources(this.menuItem_Context_Separator3, "menuItem_Context_Separator3");
            // 
            // menuItem_Context_MoveToFolder
            // 
            this.menuItem_Context_MoveToFolder.Name = "menuItem_Context_MoveToFolder";
            resources.ApplyResources(this.menuItem_Context_MoveToFolder, "menuItem_Context_MoveToFolder");
            this.menuItem_Context_MoveToFolder.Click += new EventHandler(this.menuItem_Context_MoveToFolder_Click);
            // 
            // menuItem_Context_CopyToFolder
            // 
            this.menuItem_Context_CopyToFolder.Name = "menuItem_Context_CopyToFolder";
            resources.ApplyResources(this.menuItem_Context_CopyToFolder, "menuItem_Context_CopyToFolder");
            this.menuItem_Context_CopyToFolder.Click += new EventHandler(this.menuItem_Context_CopyToFolder_Click);
            // 
            // menuItem_Context_Separator4
            // 
            this.menuItem_Context_Separator4.Name = "menuItem_Context_Separator4";
            resources.ApplyResources(this.menuItem_Context_Separator4, "menuItem_Context_Separator4");
            // 
            // menuItem_Context_Print
            // 
            this.menuItem_Context_Print.Name = "menuItem_Context_Print";
            resources.ApplyResources(this.menuItem_Context_Print, "menuItem_Context_Print");
            this.menuItem_Context_Print.Click += new EventHandler(this.menuItem_Context_Print_Click);
            // 
            // menuItem_Context_PrintSelected
            // 
            this.menuItem_Context_PrintSelected.Name = "menuItem_Context_PrintSelected";
            resources.ApplyResources(this.menuItem_Context_PrintSelected, "menuItem_Context_PrintSelected");
            this.menuItem_Context_PrintSelected.Click += new EventHandler(this.menuItem_Context_PrintSelected_Click);
            // 
            // menuItem_Context_Separator5
            // 
            this.menuItem_Context_Separator5.Name = "menuItem_Context_Separator5";
            resources.ApplyResources(this.menuItem_Context_Separator5, "menuItem_Context_Separator5");
            // 
            // menuItem_Context_Properties
            // 
            this.menuItem_Context_Properties.Name = "menuItem_Context_Properties";
            resources.ApplyResources(this.menuItem_Context_Properties, "menuItem_Context_Properties");
            this.menuItem_Context_Properties.Click += new EventHandler(this.menuItem_Context_Properties_Click);
            // 
            // menuItem_Context_ShowAsICalendar
            // 
            this.menuItem_Context_ShowAsICalendar.Name = "menuItem_Context_ShowAsICalendar";
            resources.ApplyResources(this.menuItem_Context_ShowAsICalendar, "menuItem_Context_ShowAsICalendar");
            this.menuItem_Context_ShowAsICalendar.Click += new EventHandler(this.menuItem_Context_ShowAsICalendar_Click);
            // 
            // menuItem_Context_Separator6
            // 
            this.menuItem_Context_Separator6.Name = "menuItem_Context_Separator6";
            resources.ApplyResources(this.menuItem_Context_Separator6, "menuItem_Context_Separator6");
            // 
            // menuItem_Context_Today
            // 
            this.menuItem_Context_Today.Name = "menuItem_Context_Today";
            resources.ApplyResources(this.menuItem_Context_Today, "menuItem_Context_Today");
            this.menuItem_Context_Today.Click += new EventHandler(this.todayToolStripMenuItem_Click);
            // 
            // menuItem_Context_GoToDate
            // 
            this.menuItem_Context_GoToDate.Name = "menuItem_Context_GoToDate";
            resources.ApplyResources(this.menuItem_Context_GoToDate, "menuItem_Context_GoToDate");
            this.menuItem_Context_GoToDate.Click += new EventHandler(this.goToDateToolStripMenuItem_Click);
            // 
            // menuItem_Context_Separator7
            // 
            this.menuItem_Context_Separator7.Name = "menuItem_Context_Separator7";
            resources.ApplyResources(this.menuItem_Context_Separator7, "menuItem_Context_Separator7");
            // 
            // menuItem_Context_Accepted
            // 
            this.menuItem_Context_Accepted.Name = "menuItem_Context_Accepted";
            resources.ApplyResources(this.menuItem_Context_Accepted, "menuItem_Context_Accepted");
            this.menuItem_Context_Accepted.Click += new EventHandler(this.menuItem_Context_Accepted_Click);
            // 
            // menuItem_Context_Declined
            // 
            this.menuItem_Context_Declined.Name = "menuItem_Context_Declined";
            resources.ApplyResources(this.menuItem_Context_Declined, "menuItem_Context_Declined");
            this.menuItem_Context_Declined.Click += new EventHandler(this.menuItem_Context_Declined_Click);
            // 
            // menuItem_Context_Tentative
            // 
            this.menuItem_Context_Tentative.Name = "menuItem_Context_Tentative";
            resources.ApplyResources(this.menuItem_Context_Tentative, "menuItem_Context_Tentative");
            this.menuItem_Context_Tentative.Click += new EventHandler(this.menuItem_Context_Tentative_Click);
            // 
            // menuItem_Context_Completed
            // 
            this.menuItem_Context_Completed.Name = "menuItem_Context_Completed";
            resources.ApplyResources(this.menuItem_Context_Completed, "menuItem_Context_Completed");
            this.menuItem_Context_Completed.Click += new EventHandler(this.menuItem_Context_Completed_Click);
            // 
            // menuItem_Context_InProgress
            // 
            this.menuItem_Context_InProgress.Name = "menuItem_Context_InProgress";
            resources.ApplyResources(this.menuItem_Context_InProgress, "menuItem_Context_InProgress");
            this.menuItem_Context_InProgress.Click += new EventHandler(this.menuItem_Context_InProgress_Click);
            // 
            // menuItem_Context_Separator8
            // 
            this.menuItem_Context_Separator8.Name = "menuItem_Context_Separator8";
            resources.ApplyResources(this.menuItem_Context_Separator8, "menuItem_Context_Separator8");
            // 
            // menuItem_Context_Preferences
            // 
            this.menuItem_Context_Preferences.Name = "menuItem_Context_Preferences";
            resources.ApplyResources(this.menuItem_Context_Preferences, "menuItem_Context_Preferences");
            this.menuItem_Context_Preferences.Click += new EventHandler(this.calendarPreferencesToolStripMenuItem_Click);
            // 
            // timerMinute
            // 
            this.timerMinute.Enabled = true;
            this.timerMinute.Interval = 60000;
            this.timerMinute.Tick += new EventHandler(this.timerMinute_Tick);
            // 
            // timerMidnight
            // 
            this.timerMidnight.Enabled = true;
            this.timerMidnight.Tick += new EventHandler(this.timerMidnight_Tick);
            // 
            // timerTouchScroll
            // 
            this.timerTouchScroll.Interval = 30;
            this.timerTouchScroll.Tick += new EventHandler(this.timerTouchScroll_Tick);
            // 
            // textBoxEdit
            // 
            this.textBoxEdit.BackColor = Color.White;
            this.textBoxEdit.BorderStyle = BorderStyle.None;
            this.textBoxEdit.ForeColor = Color.Black;
            resources.ApplyResources(this.textBoxEdit, "textBoxEdit");
            this.textBoxEdit.Name = "textBoxEdit";
            this.textBoxEdit.PlaceholderTextColor = Color.Empty;
            this.textBoxEdit.OnKeyDownHandler += new KeyEventHandler(this.textBoxEdit_KeyDown);
            this.textBoxEdit.Leave += new EventHandler(this.textBoxEdit_Leave);
            this.textBoxEdit.PreviewKeyDown += new PreviewKeyDownEventHandler(this.TextBoxEdit_PreviewKeyDown);
            // 
            // scrollBar
            // 
            resources.ApplyResources(this.scrollBar, "scrollBar");
            this.scrollBar.BackColor = Color.Transparent;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Scroll += new ScrollEventHandler(this.scrollBar_Scroll);
            // 
            // eventSavedPopup
            // 
            resources.ApplyResources(this.eventSavedPopup, "eventSavedPopup");
            this.eventSavedPopup.Name = "eventSavedPopup";
            // 
            // controlCalendar
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.eventSavedPopup);
            this.Controls.Add(this.textBoxEdit);
            this.Controls.Add(this.scrollBar);
            this.Name = "controlCalendar";
            resources.ApplyResources(this, "$this");
            this.Load += new EventHandler(this.controlCalendar_Load);
            this.DragDrop += new DragEventHandler(this.controlCalendar_DragDrop);
            this.DragEnter += new DragEventHandler(this.controlCalendar_DragEnter);
            this.DragLeave += new EventHandler(this.controlCalendar_DragLeave);
            this.DragOver += new DragEventHandler(this.controlCalendar_DragOver);
            this.Paint += new PaintEventHandler(this.controlCalendar_Paint);
            this.Enter += new EventHandler(this.controlCalendar_Enter);
            this.KeyDown += new KeyEventHandler(this.controlCalendar_KeyDown);
            this.MouseDoubleClick += new MouseEventHandler(this.controlCalendar_MouseDoubleClick);
            this.MouseDown += new MouseEventHandler(this.controlCalendar_MouseDown);
            this.MouseMove += new MouseEventHandler(this.controlCalendar_MouseMove);
            this.MouseUp += new MouseEventHandler(this.controlCalendar_MouseUp);
            this.Resize += new EventHandler(this.controlCalendar_Resize);
            this.menuContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Day and Week are drawn by the week view, and Month by the month view.
        /// </summary>
        public enum ViewType
        {
            Day = 0,
            Week = 1,
            Month = 2,
            WorkWeek = 3,
        }
    }
}

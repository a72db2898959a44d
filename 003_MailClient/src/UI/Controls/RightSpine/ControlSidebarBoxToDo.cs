using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Licensing.Zaltavex;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using static MailClient.Common.UI.Marshalling;
using MailClient.Common.UI.Themes;
using static MailClient.Mail.Message;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Attachments;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Rules;
using MailClient.Utils;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.Collections;
using System.ComponentModel.Design;

namespace MailClient.UI.Controls.RightSpine
{
    /// <summary>
    /// ToDo pane of right UI spine
    /// </summary>
    public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable, ISidebarDatagridContainer
    {
        #region Fields

        private bool showMails;
        private int birthdayWindowLength;
        private int eventWindowLength;
        private int taskWindowLength;
        private AggregatedCollectionView<ITodoItem> todoItems;
        private readonly SidebarDetailsFormManager toDoDetailsManager;
        private bool choosingFolders;
        private Pen focusedSearchBorderPen;
        private MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn imageColumn;
        private MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn summaryColumn;
        private MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn dueColumn;
        private MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn completedColumn;
        private System.Drawing.Image bitmapCheck;
        private System.Drawing.Image bitmapCheckOff;
        private System.Drawing.Image flagImg;
        private System.Drawing.Image flagImgGray;
        private System.Drawing.Image recoloredUnreadImg;
        private readonly AccountRepositoryHelper accountHelper;
        private readonly MonthCalendar contextMenuCalendar;
        private readonly System.Timers.Timer refreshTimer;
        private bool overflowRefreshTimer;
        private bool updateViews;
        private FilterRepresentation currentFilter;
        private DateTime currentToday;

        private IContainer components;
        private ContextMenuStripEx contextMenuOptions;
        private ToolStripMenuItemEx menuItem_Options_ShowGroups;
        private ToolStripSeparator menuItem_Options_Separator2;
        private ToolStripMenuItemEx menuItem_Options_ShowFlaggedMails;
        private ToolStripMenuItemEx menuItem_Options_ShowTasks;
        private ContextMenuStripEx menuStripContext;
        private ToolStripMenuItemEx menuItem_Context_Open;
        private ToolStripMenuItemEx menuItem_Context_SaveAs;
        private ToolStripMenuItemEx menuItem_Context_Print;
        private ToolStripMenuItemEx menuItem_Context_Status;
        private ToolStripSeparator menuItem_Context_Separator2;
        private ToolStripMenuItemEx menuItem_Context_Reply;
        private ToolStripMenuItemEx menuItem_Context_Forward;
        private ToolStripMenuItemEx menuItem_Context_Forward1;
        private ToolStripMenuItemEx menuItem_Context_ForwardAsAttachment;
        private ToolStripMenuItemEx menuItem_Context_ForwardAsOriginal;
        private ToolStripSeparator menuItem_Context_Separator4;
        private ToolStripMenuItemEx menuItem_Context_SelectAll;
        private ToolStripSeparator menuItem_Context_Separator5;
        private ToolStripMenuItemEx menuItem_Context_MoveToFolder;
        private ToolStripMenuItemEx menuItem_Context_CopyToFolder;
        private ToolStripSeparator menuItem_Context_Separator6;
        private ToolStripMenuItemEx menuItem_Context_Delete;
        private ToolStripSeparator menuItem_Context_Separator7;
        private ToolStripCategorize menuItem_Context_Tag;
        private ToolStripSeparator menuItem_Context_Separator8;
        private ToolStripMenuItemEx menuItem_Context_ShowMailHeader;
        private ToolStripMenuItemEx menuItem_Context_ShowMailSource;
        private ContextMenuStripEx menuStripContextNoSelectedItem;
        private ToolStripMenuItemEx menuItem_Context_NoSelectedItem_NewTask;
        private ToolStripMenuItemEx menuItem_Context_NoSelectedItem_SelectAll;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid controlDataGrid;
        private ControlSearchTextBox controlSidebarSearch;
        private ControlToolbar controlToolbar;
        private ToolStripMenuItemEx menuItem_Context_ExpandAll;
        private ToolStripMenuItemEx menuItem_Context_CollapseAll;
        private ToolStripSeparator menuItem_Context_Separator1;
        private ToolStripSeparator menuItem_Options_Separator3;
        private ToolStripMenuItemEx menuItem_Options_ChooseFolders;
        private ToolStripMenuItemEx menuItem_Options_ShowUpcomingBirthdays;
        private ToolStripMenuItemEx menuItem_Options_ShowUpcomingEvents;
        private ToolStripMenuItemEx menuItem_Context_ReplyAll;
        private ToolStripMenuItemEx menuItem_Context_Accepted;
        private ToolStripMenuItemEx menuItem_Context_Declined;
        private ToolStripMenuItemEx menuItem_Context_Tentative;
        private ToolStripMenuItemEx menuItem_Context_Completed;
        private ToolStripMenuItemEx menuItem_Context_InProgress;
        private ToolStripSeparator menuItem_Context_Separator3;
        private ToolStripMenuItemEx menuItem_Context_Status_NotStarted;
        private ToolStripMenuItemEx menuItem_Context_Status_InProgress;
        private ToolStripMenuItemEx menuItem_Context_Status_Completed;
        private ToolStripMenuItemEx menuItem_Context_Status_Deferred;
        private ToolStripMenuItemEx menuItem_Context_Status_WaitingOnSomeoneElse;
        private ToolStripMenuItemEx menuItem_Context_Reminder;
        private ToolStripMenuItemEx menuItem_Context_Reminder_NoReminder;
        private ToolStripMenuItemEx menuItem_Context_Reminder_In30Minutes;
        private ToolStripMenuItemEx menuItem_Context_Reminder_In1Hour;
        private ToolStripMenuItemEx menuItem_Context_Reminder_In3Hours;
        private ToolStripMenuItemEx menuItem_Context_Reminder_Today;
        private ToolStripMenuItemEx menuItem_Context_Reminder_Tomorrow;
        private ToolStripMenuItemEx menuItem_Context_Reminder_In3Days;
        private ToolStripMenuItemEx menuItem_Context_Reminder_InAWeek;
        private ToolStripMenuItemEx menuItem_Context_Reminder_InAMonth;
        private ToolStripMenuItemEx menuItem_Context_Reminder_In3Months;
        private ToolStripMenuItemEx menuItem_Context_Reminder_CurrentSetting;
        private ToolStripSeparator menuItem_Context_Reminder_CurrentSettingSeparator;
        private ToolStripMenuItemEx menuItem_Options_TaskDueDate;
        private ToolStripSeparator menuItem_Options_Separator4;
        private ToolStripMenuItemEx menuItem_Options_TaskDueDate_Today;
        private ToolStripMenuItemEx menuItem_Options_TaskDueDate_Tomorrow;
        private ToolStripMenuItemEx menuItem_Options_TaskDueDate_Someday;
        private ToolStripMenuItemEx menuItem_Context_Reminder_Due;
        private ToolStripMenuItemEx menuItem_Context_EditNote;
        private ToolStripMenuItemEx menuItem_Context_EventReminder;
        private ToolStripMenuItemEx menuItem_Context_Resend;
        private ToolStripMenuItemEx menuItem_Context_CreateMeetingFromMessage;
        private ToolStripMenuItemEx menuItem_Context_CreateTaskFromMessage;
        private RuleFromMessageToolStripItem menuItem_Context_CreateRuleFromMessage;
        private ToolStripMenuItemEx menuItem_Context_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistEmail;
        private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistDomain;
        private ToolStripMenuItemEx menuItem_Context_Flag;
        private ToolStripMenuItemEx menuItem_Context_MarkAsRead;
        private ToolStripMenuItemEx menuItem_Context_MarkAsUnread;
        private ToolStripMenuItemEx menuItem_Context_Snooze;
        private ToolStripMenuItemEx menuItem_Context_Snooze_LaterToday;
        private ToolStripMenuItemEx menuItem_Context_Snooze_Tomorrow;
        private ToolStripMenuItemEx menuItem_Context_Snooze_LaterThisWeek;
        private ToolStripMenuItemEx menuItem_Context_Snooze_ThisWeekend;
        private ToolStripMenuItemEx menuItem_Context_Snooze_NextWeek;
        private ToolStripMenuItemEx menuItem_Context_Snooze_Unsnooze;
        private ToolStripSeparator menuItem_Context_Snooze_Separator1;
        private ToolStripMenuItemEx menuItem_Context_Snooze_PickDateAndTime;
        private ToolStripSeparator menuItem_Context_Snooze_Separator2;
        private ToolStripMenuItemEx menuItem_Context_MoveToArchive;
        private ToolStripSeparator menuItem_Context_Separator9;

        #endregion Fields

        /// <summary>
        /// Creates a new instance of <see cref="ControlSidebarBoxToDo"/>
        /// </summary>
        public ControlSidebarBoxToDo()
        {
            // The category menu item is wired to this control as its editable group once
            // InitializeComponent has created it; ItemType.All admits every item type.
            InitializeComponent();
            menuItem_Context_Tag.SetCategoryGroup(this, ItemType.All, true);

            // Everything in this block reads application settings or subscribes to
            // application-wide singletons, so it is skipped when UIUtils.DesignMode is set. Fields
            // assigned only here, such as contextMenuCalendar and accountHelper, stay null in the
            // designer, and Dispose checks for that.
            if (!UIUtils.DesignMode)
            {
                // UI Preferences maintenance
                this.showMails = menuItem_Options_ShowFlaggedMails.Checked = Program.Settings.SidebarToDoShowMails;

                // Load ToDo window size
                this.birthdayWindowLength = Program.Settings.GetSidebarToDoBirthdayWindow(defaultBirthdayWindowLength);
                // Each window menu gets its item texts refreshed before the stored value is
                // applied. CultureChanger_CultureChanged repeats the same pairs in the same order.
                RefreshToolStripTimeValues(menuItem_Options_ShowUpcomingBirthdays);
                SetToolStripTimeValue(menuItem_Options_ShowUpcomingBirthdays, this.birthdayWindowLength);
                this.eventWindowLength = Program.Settings.GetSidebarToDoEventWindow(defaultWindowLength);
                RefreshToolStripTimeValues(menuItem_Options_ShowUpcomingEvents);
                SetToolStripTimeValue(menuItem_Options_ShowUpcomingEvents, this.eventWindowLength);
                this.taskWindowLength = Program.Settings.GetSidebarToDoTaskWindow(defaultTaskWindowLength);
                RefreshToolStripTimeValues(menuItem_Options_ShowTasks);
                SetToolStripTimeValue(menuItem_Options_ShowTasks, this.taskWindowLength);

                // Grouping preference is applied before the first load so rows are grouped from
                // the first fill.
                controlDataGrid.UseGroups = Program.Settings.ToDoUseGroups;
                this.controlDataGrid.UseMultilineStyleAddItemRowInSingleLine = true;
                this.controlDataGrid.AddItemRowSaveBindingInMultilineMode = "Summary";

                // Initialize calendar cell (for choosing dates)
                this.contextMenuCalendar = new MonthCalendar();
                // The calendar is created here and owned by this control; Dispose unhooks
                // DateSelected and disposes it.
                this.contextMenuCalendar.DateSelected += new DateRangeEventHandler(this.contextMenuCalendar_DateSelected);

                ServerSettings.Instance.ServerSettingsImported += this.ServerSettings_Imported;

                IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
                this.focusedSearchBorderPen = new Pen(theme.FocusedInputControlBorder);
            }

            //selection changed
            toDoDetailsManager = new SidebarDetailsFormManager(this.controlDataGrid, this);
            // Each handler maps an item type to the balloon or details form shown when an item of
            // that type is selected.
            toDoDetailsManager.AddFormHandler(typeof(ControlBalloonScheduleDetail), typeof(IScheduleObject));
            toDoDetailsManager.AddFormHandler(typeof(ControlBalloonMailDetail), typeof(MailItem));
            toDoDetailsManager.AddFormHandler(typeof(ControlSidebarContactBirthdayDetails), typeof(MailClient.Contact.IContact));
            // Details forms are shown only while the box is editable; the ReadOnly setter keeps
            // this in sync later.
            toDoDetailsManager.Active = !this.ReadOnly;

            if (!UIUtils.DesignMode)
            {
                CultureChanger.Instance.CultureChanged += new EventHandler(this.CultureChanger_CultureChanged);
                Folder.AnyFolderPropertyChanged += this.Folder_AnyFolderPropertyChanged;

                // Both callbacks are turned into collection-change events.
                // Accounts_CollectionChanged ignores the action, so adding or removing an account
                // reloads the whole list.
                this.accountHelper = new AccountRepositoryHelper(Program.AccountManager,
                                                                 (a, f) => Accounts_CollectionChanged(this, new MailClient.Collections.NotifyCollectionChangedEventArgs<IAccount>(MailClient.Collections.NotifyCollectionChangedAction.Add, a)),
                                                                 (a, f) => Accounts_CollectionChanged(this, new MailClient.Collections.NotifyCollectionChangedEventArgs<IAccount>(MailClient.Collections.NotifyCollectionChangedAction.Remove, a)));

                // updateViews must be true before the first load and before account callbacks can
                // arrive; Dispose sets it to false first so late callbacks no longer reload.
                this.updateViews = true;
                SetDataSourceAsync(false);
            }

            this.refreshTimer = new System.Timers.Timer();
            // With AutoReset off, each Start raises Elapsed once. With no SynchronizingObject set,
            // Elapsed is raised on a thread-pool thread, not the UI thread.
            this.refreshTimer.AutoReset = false;
            this.refreshTimer.Elapsed += this.RefreshTimerTrigger;

            //MultiDPI icons
            menuItem_Context_Print.ImageList = MultiResImageResources.Print;
            menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
            menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
            menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
            menuItem_Context_Open.ImageList = MultiResImageResources.Open;
            menuItem_Context_Reply.ImageList = MultiResImageResources.Reply;
            menuItem_Context_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
            menuItem_Context_Forward.ImageList = MultiResImageResources.Forward;
            menuItem_Context_Resend.ImageList = MultiResImageResources.Resend;
            menuItem_Context_Reminder.ImageList = MultiResImageResources.Reminder;
            menuItem_Context_EventReminder.ImageList = MultiResImageResources.Reminder;
            menuItem_Context_EditNote.ImageList = MultiResImageResources.Note;
            menuItem_Context_Accepted.ImageList = MultiResImageResources.Tick;
            menuItem_Context_Declined.ImageList = ImageResources.Cross;
            menuItem_Context_Tentative.ImageList = MultiResImageResources.Tentative;
            menuItem_Context_Completed.ImageList = MultiResImageResources.Completed;
            menuItem_Context_InProgress.ImageList = MultiResImageResources.Inprogress;
            menuItem_Context_MarkAsRead.ImageList = MultiResImageResources.Read;
            menuItem_Context_MarkAsUnread.ImageList = MultiResImageResources.Unread;
            menuItem_Context_CreateTaskFromMessage.ImageList = MultiResImageResources.CreateTask;
            menuItem_Context_CreateMeetingFromMessage.ImageList = MultiResImageResources.CreateEvent;
            menuItem_Context_Flag.ImageList = MultiResImageResources.FlagOutline;
            menuItem_Context_Snooze.ImageList = MultiResImageResources.Snooze;
            menuItem_Context_MoveToJunk.ImageList = MultiResImageResources.Junk;
            menuItem_Context_MoveToArchive.ImageList = MultiResImageResources.Archive;

            //holds the TimeSpan values
            menuItem_Context_Reminder_NoReminder.Tag = new TimeSpan(-1);
            // Each Tag holds the offset its reminder item stands for; the no-reminder item above
            // carries a one-tick negative span. Today, Due and CurrentSetting get no Tag here.
            menuItem_Context_Reminder_In30Minutes.Tag = TimeSpan.FromMinutes(30);
            menuItem_Context_Reminder_In1Hour.Tag = TimeSpan.FromHours(1);
            menuItem_Context_Reminder_In3Hours.Tag = TimeSpan.FromHours(3);
            menuItem_Context_Reminder_Tomorrow.Tag = TimeSpan.FromDays(1);
            menuItem_Context_Reminder_In3Days.Tag = TimeSpan.FromDays(3);
            menuItem_Context_Reminder_InAWeek.Tag = TimeSpan.FromDays(7);
            // A month and three months are fixed spans of 30 and 90 days, not calendar months: an
            // item picked on 31 January gets 2 March, not 28 February.
            menuItem_Context_Reminder_InAMonth.Tag = TimeSpan.FromDays(30);
            menuItem_Context_Reminder_In3Months.Tag = TimeSpan.FromDays(90);
            // Fills the event reminder submenu. CultureChanger_CultureChanged clears it before
            // calling this again.
            UIUtils.CreateReminderContextMenu(menuItem_Context_EventReminder);
        }

        private void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
        {
            if (updateViews)
            {
                // Account notifications may come from another thread, so the reload is queued onto
                // the UI thread. The source is cleared before the reload starts.
                Marshalling.SafeBeginInvoke(this, () =>
                {
                    this.ClearDataSource();
                    this.SetDataSourceAsync(true);
                });
            }
        }

        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();
            // Flag icons and the recolored unread image depend on theme colors; dropping them
            // makes them rebuilt with the new theme.
            mailColorFlagIconCache.Clear();
            recoloredUnreadImg = null;

            // The pen takes the theme's focus-border color, so the old one is disposed and a new
            // one created on each theme change.
            this.focusedSearchBorderPen?.Dispose();
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            this.focusedSearchBorderPen = new Pen(theme.FocusedInputControlBorder);
        }

        #region Events

        /// <summary>
        /// Throws when <see cref="ItemsCount"/> has changed
        /// </summary>
        public event EventHandler ItemsCountChanged;

        /// <summary>
        /// Raises the <see cref="ItemsCountChanged"/> event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnItemsCountChanged(EventArgs e)
        {
            ItemsCountChanged?.Invoke(this, e);
        }

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets whether to show emails
        /// </summary>
        [DefaultValue(false)]
        public bool ShowMails
        {
            get { return this.showMails; }
            set
            {
                if (this.showMails != value)
                {
                    this.showMails = value;
                    if (this.todoItems != null)
                    {
                        this.SetDataSourceAsync(false);
                    }
                }
            }
        }

        /// <summary>
        /// String comparisons dependend on culture are very slow.
        /// Use a tenable dictionary for look up for straight up.
        /// </summary>
        private Dictionary<string, System.Drawing.Image> calendarImages = new Dictionary<string, System.Drawing.Image>();

        /// <summary>
        /// String comparisons dependend on culture are very slow.
        /// Use a tenable dictionary for look up for straight up.
        /// </summary>
        private Dictionary<string, System.Drawing.Image> calendarDayImages = new Dictionary<string, System.Drawing.Image>();

        /// <summary>
        /// Cached images
        /// </summary>
        private Dictionary<string, System.Drawing.Image> mailColorIconCache = new Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Cached images
        /// </summary>
        private Dictionary<string, System.Drawing.Image> mailOverlayColorIconCache = new Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Cached images
        /// </summary>
        private Dictionary<string, System.Drawing.Image> mailColorFlagIconCache = new Dictionary<string, System.Drawing.Image>();

        /// <summary>
        /// Gets or sets the birthday window of ToDo in days
        /// </summary>
        [DefaultValue(false)]
        public int BirthdayWindowLength
        {
            get { return this.birthdayWindowLength; }
            set
            {
                if (this.birthdayWindowLength != value)
                {
                    // The window is a count of days; a changed value reloads the list once items
                    // exist.
                    this.birthdayWindowLength = value;
                    if (this.todoItems != null)
                    {
                        this.SetDataSourceAsync(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the events window in days
        /// </summary>
        [DefaultValue(false)]
        public int EventWindowLength
        {
            get { return this.eventWindowLength; }
            set
            {
                if (this.eventWindowLength != value)
                {
                    this.eventWindowLength = value;
                    if (this.todoItems != null)
                    {
                        this.SetDataSourceAsync(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the tasks window in days
        /// </summary>
        [DefaultValue(false)]
        public int TaskWindowLength
        {
            get { return this.taskWindowLength; }
            set
            {
                if (this.taskWindowLength != value)
                {
                    this.taskWindowLength = value;
                    if (this.todoItems != null)
                    {
                        this.SetDataSourceAsync(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets amount of items
        /// </summary>
        [Browsable(false)]
        public int ItemsCount
        {
            get { return todoItems.Count; }
        }

        /// <summary>
        /// Gets currently selected items.
        /// </summary>
        public IEnumerable<ITodoItem> SelectedItems
        {
            get
            {
                // Lazy: the selection is read when the result is enumerated, not when the property
                // is read. Every selected grid item is cast to ITodoItem.
                foreach (ITodoItem item in DataGrid.SelectedItems)
                    yield return item;
            }
        }

        /// <summary>
        /// Gets currently active items, if items are focused or selected, otherwise empty.
        /// </summary>
        public IEnumerable<ITodoItem> ActiveItems
        {
            get
            {
                // If the focused row is part of the selection, the whole selection counts.
                // Otherwise only the focused row counts, even when other rows are selected. With
                // no focused row the result is empty.
                if (DataGrid.IsFocusedItemSelected)
                    return SelectedItems;

                if (DataGrid.FocusedItem != null)
                    return new ITodoItem[] { (ITodoItem)DataGrid.FocusedItem };

                return Array.Empty<ITodoItem>();
            }
        }

        /// <summary>
        /// Gets whether box can be filtered
        /// </summary>
        public override bool ShowFilter => true;

        public override void RefreshData()
        {
            base.RefreshData();
            // The reload comes before the due column's group intervals are rebuilt for the agenda,
            // including the all-items filter.
            SetDataSourceAsync(true);
            this.dueColumn.GroupIntervals = DateTimeGroupUtils.GetGroupIntervalsForAgenda(includeAllFilter: true);
        }

        /// <summary>
        /// Gets filter string
        /// </summary>
        public string Filter
        {
            get
            {
                // Text typed into the search box does not count as a filter until the box reports
                // IsFiltered.
                if (!this.controlSidebarSearch.IsFiltered)
                    return string.Empty;

                return this.controlSidebarSearch.Text;
            }
        }

        /// <summary>
        /// Gets or sets read only state of <see cref="ControlSidebarBoxToDo"/>
        /// </summary>
        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                // May run before the constructor has created the details manager.
                if (toDoDetailsManager != null)
                    toDoDetailsManager.Active = !value;

                // Read-only mode disables grid editing; otherwise a single click starts editing.
                // The base value is set last.
                this.DataGrid.EditableMode = value ? MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.ReadOnly :
                                                           MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.SingleClick;
                base.ReadOnly = value;
            }
        }
        #endregion Properties

        #region Members
        /// <summary>
        /// Gets default data grid box
        /// </summary>
        [Browsable(false)]
        public virtual MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid DataGrid
        {
            get
            {
                return controlDataGrid;
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool SetDataGridStyle()
        {
            return false;
        }

        /// <summary>
        /// Object for synchronization of SetDataSourceAsync Multi-Threading operations.
        /// </summary>
        object setDataSourceAsyncLock = new object();

        /// <summary>
        /// Inner counter of asynchronous (OOO) operations
        /// </summary>
        int setDataSourceAsyncCounter = 0;

        /// <summary>
        /// Token source for asynchronous operation that tells the async operation that it has been cancelled
        /// </summary>
        CancellationTokenSource setDataSourceAsyncTokenSource = new CancellationTokenSource();

        #endregion Members

        #region Enums

#if false
        /// <summary>
        /// Filter representation
        /// </summary>
        private enum FilterRepresentation
        {
            /// <summary>
            /// Older items
            /// </summary>
            Past,

            /// <summary>
            /// Today from midnight til midnight
            /// </summary>
            Today,

            /// <summary>
            /// Tomorrow from midnight til midnight
            /// </summary>
            Tomorrow,

            /// <summary>
            /// All items from Today@00:00 to Today@00:00 + max window (month)
            /// </summary>
            All
        }
#endif

        #endregion Enums

        #region Methods

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleared first so account callbacks that are already queued skip their reload
                // while the control is being torn down.
                this.updateViews = false;
                this.ClearDataSource();

                if (!UIUtils.DesignMode)
                {
                    // Disposing the helper stops further account add or remove callbacks.
                    this.accountHelper?.Dispose();

                    if (this.contextMenuCalendar != null)
                    {
                        this.contextMenuCalendar.DateSelected -= new DateRangeEventHandler(this.contextMenuCalendar_DateSelected);
                        this.contextMenuCalendar.Dispose();
                    }

                    // Static and singleton events would otherwise keep a reference to this control
                    // after disposal, so each subscription from the constructor is removed.
                    CultureChanger.Instance.CultureChanged -= new EventHandler(this.CultureChanger_CultureChanged);
                    Folder.AnyFolderPropertyChanged -= this.Folder_AnyFolderPropertyChanged;

                    if (this.refreshTimer != null)
                    {
                        // The handler is detached before the timer is disposed.
                        this.refreshTimer.Elapsed -= this.RefreshTimerTrigger;
                        refreshTimer.Dispose();
                    }
                }

                // This is removed outside the design-mode guard, although it was added only
                // outside design mode.
                ServerSettings.Instance.ServerSettingsImported -= this.ServerSettings_Imported;
            }

            if (disposing && (components != null))
            {
                this.toDoDetailsManager?.Dispose();
                components.Dispose();
            }

            // The cached images in these dictionaries belong to this control and are disposed
            // here.
            foreach (var p in calendarDayImages)
                p.Value.Dispose();

            foreach (var p in mailOverlayColorIconCache)
                p.Value.Dispose();

            foreach (var p in mailColorFlagIconCache)
                p.Value.Dispose();

            base.Dispose(disposing);
        }
        #endregion Methods

        #region Event handlers

        private void CultureChanger_CultureChanged(object sender, EventArgs e)
        {
            // Columns are redefined and group memberships recomputed so headers and groups follow
            // the new culture.
            DefineGridViewColumns();
            DataGrid.RefreshGroupMemberships();

            RefreshToolStripTimeValues(menuItem_Options_ShowUpcomingBirthdays);
            SetToolStripTimeValue(menuItem_Options_ShowUpcomingBirthdays, this.birthdayWindowLength);
            RefreshToolStripTimeValues(menuItem_Options_ShowUpcomingEvents);
            SetToolStripTimeValue(menuItem_Options_ShowUpcomingEvents, this.eventWindowLength);
            RefreshToolStripTimeValues(menuItem_Options_ShowTasks);
            SetToolStripTimeValue(menuItem_Options_ShowTasks, this.taskWindowLength);

            // Falls back to an empty string if the resource is missing.
            DataGrid.AddNewItemText = new ComponentResourceManager(typeof(ControlSidebarBoxToDo)).GetString("controlDataGrid.AddNewItemText") ?? string.Empty;
            // The submenu is emptied before it is rebuilt, because the constructor already filled
            // it once; otherwise its entries would appear twice.
            this.menuItem_Context_EventReminder.DropDownItems.Clear();
            UIUtils.CreateReminderContextMenu(menuItem_Context_EventReminder);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Scrolling moves rows under an open details balloon, so the manager is updated after
            // each wheel step.
            this.toDoDetailsManager?.Update();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Images are built before the columns are defined.
            this.CreateImages();
            DefineGridViewColumns();
        }

        #endregion Event handlers

        public override void ReloadSettings()
        {
            base.ReloadSettings();

            // Category colors set the row font colors only when the application setting asks for
            // it.
            this.controlDataGrid.UseBindingFontColorSelection = MailClient.Program.Settings.UseCategoryColorsForLists;
            // The shared sidebar grid settings are applied after this box's own setting.
            RightSpine.ApplySettingsToSidebarDatagrid(this);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Both flag images are dropped so CreateImages builds them again at the new scale
            // factor.
            this.flagImgGray = this.flagImg = null;
            this.CreateImages();
        }
    }
}

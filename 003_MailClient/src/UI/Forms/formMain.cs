namespace MailClient.UI.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MailClient.Common.UI.Controls;
    using MailClient.Common.UI.Controls.ControlPanelSwitcher;
    using MailClient.Common.UI.Controls.ControlToolStrip;
    using MailClient.Common.UI.Controls.SplitterEx;
    using MailClient.RestoreState;
    using MailClient.Storage.Application;
    using MailClient.Storage.Query;
    using MailClient.UI.Categories;
    using MailClient.UI.Controls;
    using MailClient.UI.Controls.ControlSidebar;
    using MailClient.UI.Controls.Folders;
    using MailClient.UI.Controls.LeftSpine;
    using MailClient.UI.Controls.MainViewControls;
    using MailClient.UI.Controls.RightSpine;
    using MailClient.UI.Controls.ToolStripButtons;
    using MailClient.UI.Controls.ToolStripMenuItems;
    using MailClient.UI.Rules;
    using MailClient.UI.Schedule;

    [AppContextFormAttribute]
    public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        /// <summary>
        /// Starts false, as every bool field here does until code sets it.
        /// </summary>
        private bool guiInitialized;
        /// <summary>
        /// readonly, so it is assigned only in a constructor or field initializer and never
        /// replaced afterwards. The object it refers to can still change state.
        /// </summary>
        private readonly RotationAnimator animator;
        /// <summary>
        /// This is an int rather than a bool, so it can hold more than two states. It starts at 0.
        /// </summary>
        private int settingSplitterPosition;
        private bool splitterMouseDown;
        private bool headerColorMismatch;
        private bool wasMinimized;
        private bool closingFromFileExitMenu;
        private bool callActivatedOnRestore;
        private bool settingSelectedFolder;
        /// <summary>
        /// Enum fields start at the enum's zero value, and that value holds until code assigns
        /// another.
        /// </summary>
        private formMain.DisplayItemType activatedItemType;
        private formMain.DisplayItemView activatedItemView;
        private formMain.DisplayItemType startupItemType;
        /// <summary>
        /// Reference fields such as this start null, so read them only after they have been set.
        /// </summary>
        private Folder startupFolder;
        private string startupFolderPath;
        private string startupChatFolderPath;
        /// <summary>
        /// Null until assigned. A MethodInvoker takes no arguments and returns nothing. Invoking it
        /// while it is null throws NullReferenceException, so call it through ?.Invoke or check it
        /// first.
        /// </summary>
        private MethodInvoker afterSearchActivated;
        private IViewProvider lastFilteredFolder;
        private Folder currentlySelectedFolder;
        private bool settingTreeViewPreferredNodeHeight;
        /// <summary>
        /// readonly, so it is set once during construction and the reference never changes
        /// afterwards.
        /// </summary>
        private readonly MarkButtonCategoriesHelper categoriesMenuPart;
        /// <summary>
        /// A private compile-time constant, so only this class refers to it and every use reads the
        /// same text. Changing the string changes it at all those uses at once.
        /// </summary>
        private const string PanelNotes = "panelNotes";
        private LeftSpineSidebarBox expandedLeftBox;
        private IMainViewControl activeViewControl;
        private ControlFoldersBase activeControlFolders;
        /// <summary>
        /// readonly fixes only the reference, so entries can still be added, replaced or removed
        /// after construction. Each DisplayItemType has at most one SidebarBoxInfo. A second Add
        /// with the same key throws ArgumentException, while assigning through the indexer replaces
        /// the existing entry.
        /// </summary>
        private readonly Dictionary<formMain.DisplayItemType, SidebarBoxInfo> displayTypeToSidebarInfo;
        /// <summary>
        /// Each view maps to one Tuple, and a Tuple's Type and Control cannot be changed once it is
        /// built. To pair a view with a different type or control, store a new Tuple under that
        /// key. The dictionary holds at most one entry per DisplayItemView. Its indexer throws
        /// KeyNotFoundException for a view with no entry, so use TryGetValue wherever a view may be
        /// missing.
        /// </summary>
        private readonly Dictionary<formMain.DisplayItemView, Tuple<Type, Control>> displayItemViewToControl;
        private Invitations invitations;
        private bool injectCustomerEmailsDone;
        /// <summary>
        /// Typed as the System.ComponentModel interface, so only IContainer members are available
        /// through it: Add, Remove, Components and Dispose.
        /// </summary>
        private IContainer components;
        private RealPosition realPosition1;
        private LeftSpine leftSpine1;
        private ControlPanelSwitcher controlPanelSwitcher1;
        private SwitchPanel panelNoItems;
        private LabelEx labelNoItems;
        /// <summary>
        /// The only Timer namespace imported here is System.Windows.Forms, so this is the Windows
        /// Forms timer. Tick runs on the UI thread through the message loop, so its handler may
        /// touch controls directly. A tick waits while that thread is busy, and nothing is raised
        /// until Enabled is true.
        /// </summary>
        private Timer timerMidnight;
        private ControlMainSearchHeader controlSearchHeader;
        private RightSpine rightSpine;
        private SlimSplitter splitterLeft;
        private AutomationViewPanel panelMain;
        private SlimSplitter splitterRight;
        /// <summary>
        /// Same Windows Forms timer type as timerMidnight. Tick arrives on the UI thread and is
        /// held back while that thread is busy, so a tick can come later than its Interval.
        /// </summary>
        private Timer timerUpdateRequest;
        private ControlToolStripButtonMenu toolStripButton_Menu;
        private ToolStripMenuItemEx menuItem_File;
        private ToolStripMenuItemEx menuItem_File_Open;
        private ToolStripMenuItemEx menuItem_File_SaveAs;
        private ToolStripMenuItemEx menuItem_File_SaveAttachments;
        private ToolStripMenuItemEx menuItem_File_Close;
        private ToolStripSeparator menuItem_File_Splitter;
        private ToolStripMenuItemEx menuItem_File_Import;
        private ToolStripMenuItemEx menuItem_File_Export;
        private ToolStripSeparator menuItem_File_Splitter2;
        private ToolStripMenuItemEx menuItem_File_Print;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItemEx menuItem_File_Backup;
        private ToolStripMenuItemEx menuItem_File_Restore;
        private ToolStripSeparator menuItem_File_Splitter4;
        private ToolStripMenuItemEx menuItem_File_WorkOffline;
        private ToolStripSeparator menuItem_File_Splitter3;
        private ToolStripMenuItemEx menuItem_File_Exit;
        private ToolStripMenuItemEx menuItem_Edit;
        private ToolStripMenuItemEx menuItem_Edit_Undo;
        private ToolStripMenuItemEx menuItem_Edit_Redo;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItemEx menuItem_Edit_Cut;
        private ToolStripMenuItemEx menuItem_Edit_Copy;
        private ToolStripMenuItemEx menuItem_Edit_Paste;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItemEx menuItem_Edit_SelectAll;
        private ToolStripSeparator menuItem_Edit_Splitter;
        private ToolStripMenuItemEx menuItem_Edit_Find;
        private ToolStripMenuItemEx menuItem_Edit_FindInBody;
        private ToolStripSeparator menuItem_Edit_Splitter2;
        private ToolStripSeparator menuItem_Edit_SplitterAfterFindInBody;
        private ToolStripMenuItemEx menuItem_Edit_EmptyAllTrash;
        private ToolStripMenuItemEx menuItem_Actions_ChatShowOnlineUsersOnly;
        private ToolStripMenuItemEx menuItem_Actions_ChatAddContactToRoster;
        private ToolStripMenuItemEx menuItem_Actions_ChatAuthorizationRequests;
        private ToolStripMenuItemEx menuItem_Actions_ChatFileTransfers;
        private ToolStripMenuItemEx menuItem_Actions_ChatContactPairingAssistant;
        private ToolStripMenuItemEx menuItem_Actions_MoveToFolder;
        private ToolStripMenuItemEx menuItem_Actions_CopyToFolder;
        private ToolStripMenuItemEx menuItem_Actions_QuickMove;
        private ToolStripMenuItemEx menuItem_Actions_QuickCopy;
        private ToolStripMenuItemEx menuItem_Actions_QuickTag;
        private ToolStripMenuItemEx menuItem_Actions_RemoveAllTags;
        private ToolStripMenuItemEx menuItem_Actions_QuickAction;
        private ToolStripSeparator menuItem_Edit_Splitter3;
        private ToolStripMenuItemEx menuItem_Actions_Delete;
        private ToolStripMenuItemEx menuItem_View;
        private ToolStripMenuItemEx menuItem_View_Columns;
        private ToolStripMenuItemEx menuItem_View_Layout;
        private ToolStripMenuItemEx menuItem_View_Layout_MessagesOnBottom;
        private ToolStripMenuItemEx menuItem_View_Layout_MessagesOnRight;
        private ToolStripMenuItemEx menuItem_View_Layout_MessagesOff;
        private ToolStripMenuItemEx menuItem_View_Sidebar;
        private ToolStripMenuItemEx menuItem_View_Sidebar_RegularSized;
        private ToolStripMenuItemEx menuItem_View_Sidebar_Minimized;
        private ToolStripMenuItemEx menuItem_View_Sidebar_Hidden;
        private ToolStripMenuItemEx menuItem_View_ShowDeclined;
        private ToolStripMenuItemEx menuItem_Actions;
        private ToolStripMenuItemEx menuItem_Actions_Reply;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll;
        private ToolStripMenuItemEx menuItem_Actions_Forward;
        private ToolStripMenuItemEx menuItem_Actions_Forward1;
        private ToolStripMenuItemEx menuItem_Actions_ForwardAsAttachment;
        private ToolStripMenuItemEx menuItem_Actions_ForwardAsOriginal;
        private ToolStripMenuItemEx menuItem_Actions_Resend;
        private ToolStripSeparator menuItem_Actions_Separator2;
        private ToolStripMenuItemEx menuItem_Actions_FollowUp;
        private ToolStripCategorize menuItem_Actions_Tag;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItemEx menuItem_Actions_MarkAsRead;
        private ToolStripMenuItemEx menuItem_Actions_MarkAsUnread;
        private ToolStripMenuItemEx menuItem_Actions_MarkAllAsRead;
        private ToolStripMenuItemEx menuItem_Actions_ToggleRead;
        private ToolStripMenuItemEx menuItem_Actions_Snooze;
        private ToolStripMenuItemEx menuItem_Actions_Snooze_LaterToday;
        /// <summary>
        /// Unlike the ToolStripMenuItemEx entries around it, this and the next four snooze items
        /// are declared as the base ToolStripMenuItem. Only ToolStripMenuItem members are reachable
        /// through these five fields without a cast.
        /// </summary>
        private ToolStripMenuItem menuItem_Actions_Snooze_Tomorrow;
        private ToolStripMenuItem menuItem_Actions_Snooze_LaterThisWeek;
        private ToolStripMenuItem menuItem_Actions_Snooze_ThisWeekend;
        private ToolStripMenuItem menuItem_Actions_Snooze_NextWeek;
        private ToolStripMenuItem menuItem_Actions_Snooze_Unsnooze;
        private ToolStripSeparator menuItem_Actions_Snooze_Separator1;
        private ToolStripMenuItemEx menuItem_Actions_Snooze_PickDateAndTime;
        private ToolStripSeparator menuItem_Actions_Snooze_Separator2;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply;
        private ToolStripSeparator menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenReplied;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime;
        private ToolStripSeparator menuItem_Actions_WatchForReply_Separator1;
        private ToolStripMenuItemEx menuItem_Actions_WatchForReply_StopWatching;
        private ToolStripMenuItemEx menuItem_Actions_MarkCompleted;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItemEx menuItem_Actions_MoveToArchive;
        private ToolStripMenuItemEx menuItem_Actions_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_Move;
        private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail;
        private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain;
        private ToolStripMenuItemEx menuItem_Actions_MoveToInbox;
        private ToolStripMenuItemEx menuItem_Actions_MoveToInbox_Move;
        private ToolStripMenuItemEx menuItem_Actions_MoveToInbox_MoveAndRemoveBlacklistedEmail;
        private ToolStripMenuItemEx menuItem_Actions_MoveToInbox_MoveAndRemoveBlacklistedDomain;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItemEx menuItem_Actions_DownloadSelected;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItemEx menuItem_Actions_Meeting;
        private ToolStripMenuItemEx menuItem_Actions_Task;
        private RuleFromMessageToolStripItem menuItem_Actions_Rule;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItemEx menuItem_Tools;
        private ToolStripMenuItemEx menuItem_Tools_Operations;
        private ToolStripMenuItemEx menuItem_Tools_Contacts;
        private ToolStripMenuItemEx menuItem_Tools_Rules;
        private ToolStripMenuItemEx menuItem_Tools_QuickActions;
        private ToolStripMenuItemEx menuItem_Tools_Tags;
        private ToolStripMenuItemEx menuItem_Tools_Reminders;
        private ToolStripSeparator menuItem_Tools_Splitter2;
        private ToolStripMenuItemEx menuItem_Tools_Deduplicator;
        private ToolStripSeparator menuItem_Tools_Splitter3;
        private ToolStripMenuItemEx menuItem_Tools_Preferences;
        private ToolStripMenuItemEx menuItem_Tools_Accounts;
        private ToolStripMenuItemEx menuItem_Tools_DataAccounts;
        private ToolStripMenuItemEx menuItem_Help;
        private ToolStripMenuItemEx menuItem_Help_Content;
        private ToolStripMenuItemEx menuItem_Help_License;
        private ToolStripMenuItemEx menuItem_Help_MSBuySubscription;
        private ToolStripMenuItemEx menuItem_Help_MSChangeSubscription;
        private ToolStripMenuItemEx menuItem_Help_GetSupport;
        private ToolStripMenuItemEx menuItem_Help_SendFeedback;
        private ToolStripMenuItemEx menuItem_Help_ShareWithFriends;
        private ToolStripMenuItemEx menuItem_Help_OpenLogDirectory;
        private ToolStripMenuItemEx menuItem_Help_Profile;
        private ToolStripMenuItemEx menuItem_Help_DumpHeap;
        private ToolStripMenuItemEx menuItem_Help_About;
        private ControlMainToolStripButton stripButton_Reply;
        private ControlMainToolStripButton stripButton_ReplyAll;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_Reply;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_ThankYou;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_TellMeMore;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_NotInterested;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_NotInterested_Never;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse;
        private ControlMainToolStripButton stripButton_Forward;
        private ControlMainToolStripButton stripButton_Mark;
        private ControlMainToolStripButton stripButton_Delete;
        private ControlMainToolStripButton stripButton_DeleteChatMessage;
        private ControlMainToolStripButton stripButton_Snooze;
        private ControlMainToolStripButton stripButton_EditNote;
        private ToolStripMenuItemEx menuItem_Snooze_LaterToday;
        private ToolStripMenuItemEx menuItem_Snooze_Tomorrow;
        private ToolStripMenuItemEx menuItem_Snooze_LaterThisWeek;
        private ToolStripMenuItemEx menuItem_Snooze_ThisWeekend;
        private ToolStripMenuItemEx menuItem_Snooze_NextWeek;
        private ToolStripSeparator menuItem_Snooze_Separator;
        private ToolStripMenuItemEx menuItem_Snooze_PickDateAndTime;
        private ToolStripSeparator menuItem_Snooze_SeparatorUnsnooze;
        private ToolStripMenuItemEx menuItem_Snooze_Unsnooze;
        private ToolStripMenuItemEx menuItem_New_Mail;
        private ToolStripMenuItemEx menuItem_New_Event;
        private ToolStripMenuItemEx menuItem_New_Contact;
        private ToolStripMenuItemEx menuItem_New_DistributionList;
        private ToolStripMenuItemEx menuItem_New_Task;
        private ToolStripMenuItemEx menuItem_Refresh_SendAndReceiveAll;
        private ToolStripMenuItemEx menuItem_Refresh_ReceiveAll;
        private ToolStripMenuItemEx menuItem_Refresh_SendAll;
        private ToolStripSeparator menuItem_Refresh_Separator2;
        private ControlInformationBar controlInformationBar;
        private ControlMainToolStripUnderlinedButton stripButton_Day;
        private ControlMainToolStripUnderlinedButton stripButton_Week;
        private ControlMainToolStripUnderlinedButton stripButton_UpcomingDays;
        private ControlMainToolStripUnderlinedButton stripButton_Month;
        private ControlMainToolStripUnderlinedButton stripButton_Agenda;
        private ControlMainToolStripUnderlinedButton stripButton_ByCompany;
        private ControlMainToolStripUnderlinedButton stripButton_ByLocation;
        private ControlMainToolStripUnderlinedButton stripButton_CustomView;
        private ControlMainToolStripUnderlinedButton stripButton_BusinessCards;
        private ToolStripMenuItemEx menuItem_Forward_Forward;
        private ToolStripMenuItemEx menuItem_Forward_ForwardAsAttachment;
        private ToolStripMenuItemEx menuItem_Forward_ForwardAsOriginal;
        private ToolStripMenuItemEx menuItem_Forward_Resend;
        private ControlMainToolStripButton stripButton_Refresh;
        private ToolStripMenuItemEx menuItem_Mark_FollowUp;
        private ToolStripMenuItemEx menuItem_Mark_MarkAsRead;
        private ToolStripMenuItemEx menuItem_Mark_MarkAsUnread;
        private ToolStripMenuItemEx menuItem_Mark_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Mark_Junk_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail;
        private ToolStripMenuItemEx menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain;
        private ToolStripMenuItemEx menuItem_Mark_MoveToInbox;
        private ToolStripMenuItemEx menuItem_Mark_Inbox_MoveToInbox;
        private ToolStripMenuItemEx menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail;
        private ToolStripMenuItemEx menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain;
        private ControlToolStrip controlToolStrip_Caption;
        private ControlMainToolStripUnderlinedButton stripButton_WorkWeek;
        private ControlMainToolStripButton stripButton_HidePast;
        private ControlMainToolStripButton stripButton_MarkAsCompleted;
        private ToolStripMenuItemEx menuItem_View_Conversations;
        private ToolStripMenuItemEx menuItem_View_Conversations_ShowInAllViews;
        private ToolStripMenuItemEx menuItem_View_Conversations_InMessageDetailOnly;
        private ToolStripMenuItemEx menuItem_View_Conversations_Disable;
        private ToolStripSeparator menuItem_View_Conversations_Separator;
        private ToolStripMenuItemEx menuItem_View_Conversations_LatestOnBottom;
        private ToolStripMenuItemEx menuItem_View_Conversations_LatestOnTop;
        private ToolStripSeparator menuItem_View_Conversations_Separator_Latest;
        private ToolStripMenuItemEx menuItem_View_Conversations_ShowMessagesFromOtherFolders;
        private ToolStripMenuItemEx menuItem_View_Conversations_AlwaysExpandSelectedConversation;
        private ToolStripMenuItemEx menuItem_Tools_AutomaticReplies;
        private ToolStripMenuItemEx menuItem_Tools_MailForwarder;
        private ToolStripSeparator menuItem_Tools_Splitter4;
        private ToolStripMenuItemEx menuItem_Tools_Subscribe;
        private ToolStripSeparator menuItem_Tools_Splitter1;
        private ToolStripSeparator menuSeparator_Mark;
        private ToolStripMenuItemEx menuItem_Mark_MoveToArchive;
        private ContextMenuStripEx contextMenu_Customize;
        private ToolStripMenuItemEx menuItem_Customize_Customize;
        private ToolStripItemsLoader toolStripItemsLoader_Event;
        private ToolStripItemsLoader toolStripItemsLoader_Task;
        private ToolStripItemsLoader toolStripItemsLoader_Contact;
        private ToolStripItemsLoader toolStripItemsLoader_Chat;
        private ControlMainToolStripButton stripButton_ForwardAsAttachment;
        private ControlMainToolStripButton stripButton_ForwardAsOriginal;
        private ControlMainToolStripButton stripButton_Resend;
        private ToolStripMenuItemEx menuItem_Reply_ReplyAll;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_Reply;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_ThankYou;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_TellMeMore;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_TellMeMore_Interested;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_TellMeMore_NotSure;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_NotInterested;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_NotInterested_Never;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse;
        private ControlMainToolStripButton stripButton_FollowUp;
        private ControlMainToolStripButton stripButton_MarkAsRead;
        private ControlMainToolStripButton stripButton_MarkAsUnread;
        private ControlMainToolStripButton stripButton_MoveToJunk;
        private ControlMainToolStripButton stripButton_MoveToInbox;
        private ControlMainToolStripButton stripButton_Archive;
        private ToolStripItemsLoader toolStripItemsLoader_Mail;
        private ControlMainToolStripButton stripButton_CreateTaskFromMessage;
        private ControlMainToolStripButton stripButton_CreateEventFromMessage;
        private ControlMainToolStripButton stripButton_MoveToFolder;
        private ControlMainToolStripButton stripButton_CopyToFolder;
        private ControlMainToolStripButton stripButton_Print;
        private ControlToolStripButtonCategory stripButton_Tag;
        private ToolStripMenuItemEx menuItem_Junk_MoveToJunk;
        private ToolStripMenuItemEx menuItem_Junk_MoveToJunkAndBlacklistEmail;
        private ToolStripMenuItemEx menuItem_Junk_MoveToJunkAndBlacklistDomain;
        private ToolStripMenuItemEx menuItem_Inbox_MoveToInbox;
        private ToolStripMenuItemEx menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail;
        private ToolStripMenuItemEx menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain;
        private ToolStripSeparator toolStripSeparator_Mark_Categories;
        private ControlMainToolStripUnderlinedButton stripButton_PhoneList;
        private ControlInformationBar controlInformationBar2;
        private ControlInformationBar controlInformationBar3;
        private ControlInformationBar controlInformationBarRecoverEmails;
        private ControlMainToolStripButton stripButton_Save;
        private ToolStripItemsLoader toolStripItemsLoader_Note;
        private ToolStripMenuItemEx menuItem_New_Note;
        private ToolStripMenuItemEx menuItem_New_OnlineMeeting;
        private ToolStripMenuItemEx menuItem_New_ChatMessage;
        private ToolStripMenuItemEx menuItem_New_ChatChannel;
        private ControlToolStripButton stripButton_Operations;
        private ToolStripMenuItemEx menuItem_Refresh_ShowOperations;
        private ToolStripSeparator menuItem_Refresh_Separator1;
        private ControlMainToolStripUnderlinedButton stripButton_AttachmentsList;
        private ControlMainToolStripUnderlinedButton stripButton_AttachmentsCards;
        private ControlMainToolStripButton stripButton_SaveAs;
        private ControlMainToolStripButton stripButton_AttachmentsForward;
        private ControlMainToolStripButton stripButton_OpenParentItem;
        private ToolStripItemsLoader toolStripItemsLoader_Attachments;
        private ControlMainToolStripUnderlinedButton stripButton_People;
        private ControlMainToolStripUnderlinedButton stripButton_List;
        private ToolStripMenuItemEx menuItem_List_Phone;
        private ToolStripMenuItemEx menuItem_List_ByCompany;
        private ToolStripMenuItemEx menuItem_List_ByLocation;
        private ToolStripMenuItemEx menuItem_List_Custom;
        private ControlToolStripButton stripButton_Offline;
        private ToolStripMenuItemEx menuItem_Print;
        private ToolStripMenuItemEx menuItem_Backup;
        private ToolStripSeparator menuSeparator1;
        private ToolStripMenuItemEx menuItem_CheckForUpdates;
        private ToolStripSeparator menuSeparator2;
        private ToolStripMenuItemEx menuItem_Operations;
        private ToolStripMenuItemEx menuItem_Rules;
        private ToolStripMenuItemEx menuItem_QuickActions;
        private ToolStripMenuItemEx menuItem_Tags;
        private ToolStripMenuItemEx menuItem_Reminders;
        private ToolStripSeparator menuSeparator3;
        private ToolStripMenuItemEx menuItem_Settings;
        private ToolStripMenuItemEx menuItem_Accounts;
        /// <summary>
        /// internal, unlike the private items around it, so other types in this assembly can reach
        /// this item directly. Renaming it or narrowing its access can break code outside this
        /// class.
        /// </summary>
        internal ToolStripMenuItemEx menuItem_DataAccounts;
        /// <summary>
        /// internal for the same reason as menuItem_DataAccounts, so any change to its name or
        /// access reaches beyond this class.
        /// </summary>
        internal ToolStripMenuItemEx menuItem_Profiles;
        private ToolStripSeparator menuSeparator4;
        private ToolStripSeparator menuSeparator5;
        private ToolStripMenuItemEx menuItem_Exit;
        private ToolStripMenuItemEx menuItem_View_ShowTagBar;
        private ToolStripSeparator menuItem_View_SplitterTags;
        private ControlMainToolStripButton stripButton_Edit;
        private ControlMainToolStripButton stripButton_WatchForReply;
        private ControlMainToolStripButton stripButton_ChatThreadReply;
        private ControlMainToolStripButton stripButton_ChatAddReaction;
        private ControlMainToolStripButton stripButton_ChatShareMessage;
        private ControlMainToolStripButton stripButton_ChatSaveMessage;
        private ControlMainToolStripButton stripButton_ChatRemindMeMessage;
        private ControlMainToolStripButton stripButton_ChatInviteMemberMessage;
        private ControlMainToolStripButton stripButton_ChatAddContacts;
        private ControlMainToolStripButton stripButton_ChatShowProfile;
        private ControlMainToolStripButton stripButton_ChatChangeStatus;
        private ControlMainToolStripButton stripButton_ChatAuthorizationRequests;
        private ControlMainToolStripButton stripButton_ChatFileTransfers;
        private ControlMainToolStripButton stripButton_ChatContactPairing;
        private ToolStripMenuItemEx menuItem_ChatStatus_Online;
        private ToolStripMenuItemEx menuItem_ChatStatus_FreeForChat;
        private ToolStripMenuItemEx menuItem_ChatStatus_Away;
        private ToolStripMenuItemEx menuItem_ChatStatus_NotAvailable;
        private ToolStripMenuItemEx menuItem_ChatStatus_DoNotDisturb;
        private ToolStripMenuItemEx menuItem_ChatStatus_Offline;
        private ToolStripSeparator menuItem_ChatStatus_Separator1;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_InMeeting;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_Commuting;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_Sick;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_Vacationing;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_WorkingRemotely;
        private ToolStripSeparator menuItem_ChatStatus_Separator2;
        private ToolStripMenuItemEx menuItem_ChatStatus_ChangeStatusText_Custom;
        private ToolStripSeparator menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenReplied;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek;
        private ToolStripSeparator menuItem_WatchForReply_Separator1;
        private ToolStripMenuItemEx menuItem_WatchForReply_StopWatching;
        private ToolStripMenuItemEx menuItem_Tools_ThemeEditor;
        private ToolStripMenuItemEx menuItem_Actions_Format;
        private ToolStripMenuItemEx menuItem_Actions_Format_Html;
        private ToolStripMenuItemEx menuItem_Actions_Format_PlainText;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItemEx menuItem_Actions_EditNote;
        private ControlMainToolStripUnderlinedButton stripButton_TaskDetail;
        private ControlMainToolStripUnderlinedButton stripButton_TaskList;
        private ToolStripSeparator menuItem_Help_AboutSeparator;
        private ToolStripSeparator menuItem_Help_ShareWithFriendsSeparator;
        private ToolStripSeparator menuItem_Help_TermsOfUseSeparator;
        private ToolStripMenuItemEx menuItem_Help_TermsOfUse;
        private ToolStripMenuItemEx menuItem_Help_PrivacyPolicy;
        private ToolStripSeparator menuItem_Help_LogSeparator;
        private ToolStripMenuItemEx menuItem_Help_Faq;
        private ToolStripMenuItemEx menuItem_Help_VideoTutorials;
        private ToolStripMenuItemEx menuItem_Help_Blog;
        private ToolStripSeparator menuItem_Help_LicenseSeparator;
        private ToolStripMenuItemEx menuItem_Help_OpenForum;
        private ToolStripMenuItemEx menuItem_Help_BuyPRO;
        private ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime;
        private ToolStripSeparator menuItem_Tools_Splitter5;
        private ToolStripMenuItemEx menuItem_Tools_QRExport;
        private ControlMainToolStripButton stripButton_QuickActions;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_Reply;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_ThankYou;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_TellMeMore;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_NotInterested;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_Reply;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse;
        private ToolStripMenuItemEx menuItem_Go;
        private ToolStripMenuItemEx menuItem_Go_Next;
        private ToolStripMenuItemEx menuItem_Go_Next_Message;
        private ToolStripMenuItemEx menuItem_Go_Next_UnreadMessage;
        private ToolStripMenuItemEx menuItem_Go_Previous;
        private ToolStripMenuItemEx menuItem_Go_Previous_Message;
        private ToolStripMenuItemEx menuItem_Go_Previous_UnreadMessage;
        private ToolStripMenuItemEx menuItem_Go_Today;
        private ToolStripMenuItemEx menuItem_Go_CustomDate;
        private ToolStripSeparator menuItem_Go_QuickSwitchSplitter;
        private ToolStripMenuItemEx menuItem_Go_QuickSwitch;
        private ToolStripMenuItemEx menuItem_Go_Home;
        private ToolStripMenuItemEx menuItem_Reply_ReplyWithQuickText;
        private ToolStripMenuItemEx menuItem_ReplyAll_ReplyWithQuickText;
        private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithQuickText;
        private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithQuickText;
        /// <summary>
        /// Each handler field starts null and holds at most one instance of its nested type at a
        /// time.
        /// </summary>
        private formMain.MailFolderSelectHandler mailFolderSelectHandler;
        private formMain.EventFolderSelectHandler eventFolderSelectHandler;
        private formMain.TaskFolderSelectHandler taskFolderSelectHandler;
        private formMain.ContactFolderSelectHandler contactFolderSelectHandler;
        private formMain.NoteFolderSelectHandler noteFolderSelectHandler;
        private formMain.IndexedAttachmentFolderSelectHandler indexedAttachmentFolderSelectHandler;
        private formMain.ChatFolderSelectHandler chatFolderSelectHandler;
        /// <summary>
        /// An array's length is fixed once it is created, so adding another handler means building
        /// a larger array rather than appending. Null until assigned.
        /// </summary>
        private formMain.FolderSelectHandler[] folderSelectHandlers;
        /// <summary>
        /// Private compile-time constant, so editing the text changes the key at every use in this
        /// class together.
        /// </summary>
        private const string SearchUseServerSearchSettingsKey = "SearchUseServerSearch";
        /// <summary>
        /// Null until assigned, so every read has to allow for no condition being present.
        /// </summary>
        private QueryCondition filterQuery;
        private IViewProvider activeFilterFolder;
        private bool includeJunkInFilter;
        private bool checkedChanging;
        /// <summary>
        /// Each view event handler field starts null and holds at most one instance of its nested
        /// type at a time.
        /// </summary>
        private formMain.MailViewEventHandler mailViewEventHandler;
        private formMain.EventViewEventHandler eventViewEventHandler;
        private formMain.TaskViewEventHandler taskViewEventHandler;
        private formMain.ContactViewEventHandler contactViewEventHandler;
        private formMain.NoteViewEventHandler noteViewEventHandler;
        private formMain.AttachmentViewEventHandler attachmentViewEventHandler;
    }
}

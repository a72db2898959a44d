/*
 * Declares the state of a user control that shows a message in an embedded browser, with a header
 * area, a progress bar and several context-menu strips. Declarations here carry no executable
 * logic. Handlers, caches and one timer are readonly and fixed at construction. The bool, int and
 * string fields hold view state that can change while the control lives. Three inline JavaScript
 * constants adjust the page body's colours and left padding. Most menu-item fields come in
 * parallel Context and Actions families, so a menu change usually has to be made in both.
 */
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.Attachments;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Forms;
using MailClient.UI.Rules;
using MailItem = MailClient.Storage.Application.Mail.MailItem;
using Thread = System.Threading.Thread;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		/// <summary>
		/// Protected, like currentMessageInfo, refreshWhenShown, desiredMessageFormat, header,
		/// progressBar, tableLayout_Header, the two protected constants and the Format menu items.
		/// Derived controls can read these and, where not readonly, reassign them, so renaming or
		/// retyping any of them changes what subclasses build on.
		/// </summary>
		protected CefWebBrowserEx webBrowser;

		/// <summary>
		/// This field and the other readonly ones (the three behaviour handlers, avatarManager,
		/// timerMarkRead and balloonManager) can only be assigned in a constructor or field
		/// initializer. Their references therefore stay fixed for the control's lifetime, while
		/// per-message state lives in the non-readonly fields.
		/// </summary>
		private readonly MessageAvatarCache avatarCache;

		/// <summary>
		/// Three behaviour handlers of distinct types are held side by side here and in the next
		/// two fields. None can be swapped for another instance after construction.
		/// </summary>
		private readonly MailBehaviorHandler mailHandler;

		private readonly CommunicationHistoryMailBehaviorHandler historyMailHandler;
		private readonly IMMessageBehaviorHandler imHandler;

		private readonly MailClient.Avatar.DesktopAvatarManager avatarManager;

		/// <summary>
		/// Holds a reference that is null until assigned, so any reader must allow for null before
		/// a message has been set.
		/// </summary>
		protected MessageDisplayInfo currentMessageInfo;

		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread through the message loop. Its handler
		/// may therefore touch controls directly, but ticks are delayed while that thread is busy.
		/// </summary>
		private readonly System.Windows.Forms.Timer timerMarkRead;

		private bool markAsReadOnlyCurrent;

		private bool isSeparateWindow;

		private bool antiphishingShowWarning;

		private bool cancelMailtoNavigation;

		private bool htmlLoaded;

		private bool dynamicMessagesLoading;

		private bool showFolder;

		private bool mainFrameLoadStarted;

		private bool progressBarShouldStart;

		private bool expandUnread;

		/// <summary>
		/// A delegate field that stays null until assigned. Invoking it while null throws
		/// NullReferenceException, so it must be checked or called with ?.Invoke.
		/// </summary>
		private ScriptActionDelegate afterLoadSearchTextAction;

		private bool afterLoadSearchExact;

		private Form parentForm;

		private bool parentFormWasMinimized;

		private int markAsReadInterval;

		private const int LEFT_PADDING_THRESHOLD = 5;

		/// <summary>
		/// Private and independent of MAX_MESSAGES_COUNT even though both are 30, so changing one
		/// leaves the other as it is.
		/// </summary>
		private const int MAX_UNREAD_MESSAGES_COUNT = 30;

		/// <summary>
		/// As a protected const, its value is compiled into any derived class that reads it. A
		/// derived class in another assembly keeps the old value until it is rebuilt.
		/// </summary>
		protected const int MAX_MESSAGES_COUNT = 30;

		/// <summary>
		/// Protected const like the one above. Its 30 is written into every compiled use rather
		/// than read at run time.
		/// </summary>
		protected const int MIN_TRANSLATE_TEXT_LENGTH = 30;

		private ContextMenuParams contextMenuParams;

		private MailItem contextMenuMailItem;

		protected bool refreshWhenShown;

		private Control dialogOwner;

		private bool updateInNextPaint;

		private Color oldThemeBackColor;

		private bool forcedScrollToTop;

		private int touchZoomBegin;

		/// <summary>
		/// Nullable so that null can mean no format has been requested, distinct from every
		/// MessageFormatType value. Reading .Value while it is null throws
		/// InvalidOperationException, so HasValue must be checked first.
		/// </summary>
		protected MessageFormatType? desiredMessageFormat;

		/// <summary>
		/// Script that checks only the body's inline style. It sets background white and text black
		/// each only when that inline property is empty, so a colour already set inline is kept. A
		/// colour coming from a stylesheet is not seen by the check and can be overridden by the
		/// inline value.
		/// </summary>
		private const string applyWhiteBackgroundJS = "\r\n\t\t\t\t\tif (!document.body.style.backgroundColor)\r\n\t\t\t\t\t\tdocument.body.style.backgroundColor = \"white\";\r\n\r\n\t\t\t\t\tif (!document.body.style.color)\r\n\t\t\t\t\t\tdocument.body.style.color = \"black\";";

		/// <summary>
		/// Script that forces the body's left padding to 10px with the important priority, animated
		/// over 0.3s, and does nothing when document.body is absent. The important flag lets it win
		/// over non-important stylesheet padding.
		/// </summary>
		private const string increaseLeftPaddingJS = "\r\n\t\t\t\t\tif (document.body) {\r\n\t\t\t\t\t\tdocument.body.style.transition = 'padding 0.3s';\r\n\t\t\t\t\t\tdocument.body.style.setProperty('padding-left', '10px', 'important');\r\n\t\t\t\t\t}";

		/// <summary>
		/// Undoes the padding script above by clearing the inline left padding, but only when it
		/// reads exactly 10px. Example: inline padding of 10px is removed with the same 0.3s
		/// transition, while 12px is left alone. Changing the value in one script without the other
		/// breaks this pairing.
		/// </summary>
		private const string removeLeftPaddingJS = "\r\n\t\t\t\t\tif (document.body && document.body.style.paddingLeft == '10px') {\r\n\t\t\t\t\t\tdocument.body.style.transition = 'padding 0.3s';\r\n\t\t\t\t\t\tdocument.body.style.paddingLeft = '';\r\n\t\t\t\t\t}";

		private readonly BalloonManager balloonManager;

		private AccountRepositoryHelper accountRepositoryHelper;

		private int headerHeight;

		/// <summary>
		/// Static, so one value is shared by every instance of this control. Being neither const
		/// nor readonly, an assignment made through one control is seen by all others.
		/// </summary>
		private static string mainAndTouchZoomJs;

		/// <summary>
		/// Unlike the static string above, these string fields belong to each instance, so each
		/// control can hold different values.
		/// </summary>
		private string mainFrameHtml;

		private string updateAdditionalInfoJs;

		private string baseCssJs1;

		private string baseCssJs2;

		private string pgpUserInterfaceCssJs;

		private MailAccount imipMessageAccount;

		private IContainer components;

		/// <summary>
		/// A second Windows Forms timer. Unlike timerMarkRead it is not readonly, so it may be
		/// assigned after construction.
		/// </summary>
		private System.Windows.Forms.Timer loadingTimer;

		/// <summary>
		/// The menuItem_Context_, menuItem_Address_, menuItem_Actions_ and menuImip_ prefixes only
		/// group these fields by name. Nothing in the field types ties an item to a particular
		/// strip.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_Copy;

		private ToolStripSeparator menuItem_Context_Separator3;

		private ToolStripMenuItemEx menuItem_Context_ViewHeader;

		private ToolStripMenuItemEx menuItem_Context_ViewSource;

		private ToolStripMenuItemEx menuItem_Context_SelectAll;

		protected controlHeader header;

		private AntiphishingLinkView antiphishingLinkView;

		private ToolStripMenuItemEx menuItem_Context_CopyImageToClipboard;

		private ToolStripSeparator menuItem_Context_Separator2;

		private ToolStripMenuItemEx menuItem_Context_SaveImageAs;

		private ToolStripMenuItemEx menuItem_Context_CopyLinkAddress;

		private ToolStripMenuItemEx menuItem_Context_Zoom;

		private ToolStripMenuItemEx menuItem_Context_ZoomIncrease;

		private ToolStripMenuItemEx menuItem_Context_ZoomDecrease;

		private ToolStripSeparator menuItem_Context_Separator10;

		private ToolStripMenuItemEx menuItem_Context_Find;

		private ToolStripMenuItemEx menuItem_Context_SearchOnWeb;

		private ToolStripMenuItemEx menuItem_Context_ZoomOriginal;

		private Panel panelCurtain;

		private ContextMenuStripEx menuContext;

		private ToolStripMenuItemEx menuItem_Context_AddToContacts;

		private ToolStripSeparator menuItem_Context_Separator1;

		/// <summary>
		/// Its Address item fields follow here down to SelectAll, except menuItem_Address_CopyName,
		/// which is declared further down beside the EditNote items.
		/// </summary>
		private ContextMenuStripEx menuAddress;

		private ToolStripMenuItemEx menuItem_Address_SendMail;

		private ToolStripSeparator menuItem_Address_Separator1;

		private ToolStripSeparator menuItem_Address_Separator2;

		private ToolStripMenuItemEx menuItem_Address_AddContact;

		private ToolStripMenuItemEx menuItem_Address_AddAllContacts;

		private ToolStripMenuItemEx menuItem_Address_CopyAddress;

		private ToolStripMenuItemEx menuItem_Address_CopyAllAddresses;

		private ToolStripSeparator menuItem_Address_Separator3;

		private ToolStripMenuItemEx menuItem_Address_CommunicationHistory;

		private ToolStripMenuItemEx menuItem_Address_AttachmentHistory;

		private ToolStripSeparator menuItem_Address_Separator4;

		private ToolStripMenuItemEx menuItem_Address_CreateFilterFrom;

		private ToolStripMenuItemEx menuItem_Address_Copy;

		private ToolStripMenuItemEx menuItem_Address_SelectAll;

		private ContextMenuStripEx menuAttachment;

		private ContextMenuStripEx menuActions;

		private ToolStripMenuItemEx menuItem_Actions_Reply;

		private ToolStripMenuItemEx menuItem_Actions_ReplyAll;

		private ToolStripMenuItemEx menuItem_Actions_Forward;

		private ToolStripSeparator menuItem_Actions_Separator1;

		private ToolStripMenuItemEx menuItem_Actions_Delete;

		private ToolStripMenuItemEx menuItem_Actions_CreateTaskFromMessage;

		/// <summary>
		/// Both CreateRuleFromMessage fields, this one and its Context twin, use
		/// RuleFromMessageToolStripItem rather than ToolStripMenuItemEx. Code handling them must
		/// use that type's members.
		/// </summary>
		private RuleFromMessageToolStripItem menuItem_Actions_CreateRuleFromMessage;

		private ToolStripMenuItemEx menuItem_Actions_CreateMeetingFromMessage;

		private ToolStripMenuItemEx menuItem_Actions_ViewMailSource;

		private ToolStripMenuItemEx menuItem_Actions_ViewMailHeader;

		private ToolStripMenuItemEx menuItem_Actions_Flag;

		private ToolStripMenuItemEx menuItem_Actions_MarkAsRead;

		private ToolStripMenuItemEx menuItem_Actions_MarkAsUnread;

		private ToolStripSeparator menuItem_Actions_Separator5;

		private ToolStripSeparator menuItem_Actions_Separator2;

		private ToolStripMenuItemEx menuItem_Actions_Print;

		private ToolStripMenuItemEx menuItem_Context_Reply;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll;

		private ToolStripMenuItemEx menuItem_Context_Forward;

		private ToolStripSeparator menuItem_Context_Separator4;

		private ToolStripMenuItemEx menuItem_Context_Flag;

		private ToolStripMenuItemEx menuItem_Context_MarkAsRead;

		private ToolStripMenuItemEx menuItem_Context_MarkAsUnread;

		private ToolStripSeparator menuItem_Context_Separator5;

		private ToolStripMenuItemEx menuItem_Context_Print;

		private ToolStripSeparator menuItem_Context_Separator6;

		private ToolStripMenuItemEx menuItem_Context_Delete;

		private ToolStripSeparator menuItem_Context_Separator8;

		private ToolStripMenuItemEx menuItem_Context_CreateMeetingFromMessage;

		private ToolStripMenuItemEx menuItem_Context_CreateTaskFromMessage;

		private RuleFromMessageToolStripItem menuItem_Context_CreateRuleFromMessage;

		private ToolStripSeparator menuItem_Context_Separator9;

		private ToolStripSeparator menuItem_Actions_Separator6;

		private ToolStripMenuItemEx menuItem_Actions_Forward_Forward;

		private ToolStripMenuItemEx menuItem_Actions_Forward_ForwardAsAttachment;

		private ToolStripMenuItemEx menuItem_Actions_Forward_ForwardAsOriginal;

		private ToolStripMenuItemEx menuItem_Actions_Forward_Resend;

		/// <summary>
		/// Both Tag fields, Actions here and Context below, use the fully qualified
		/// ToolStripCategorize type instead of ToolStripMenuItemEx.
		/// </summary>
		private MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize menuItem_Actions_Tag;

		private ToolStripMenuItemEx menuItem_Actions_Classification;

		private ToolStripMenuItemEx menuItem_Actions_SaveAs;

		private ToolStripMenuItemEx menuItem_Actions_SaveAttachments;

		private ToolStripSeparator menuItem_Actions_Separator3;

		private ToolStripMenuItemEx menuItem_Context_SaveAs;

		private ToolStripMenuItemEx menuItem_Context_SaveAttachments;

		private ToolStripMenuItemEx menuItem_Context_Forward_Forward;

		private ToolStripMenuItemEx menuItem_Context_Forward_ForwardAsAttachment;

		private ToolStripMenuItemEx menuItem_Context_Forward_ForwardAsOriginal;

		private ToolStripMenuItemEx menuItem_Context_Forward_Resend;

		private MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize menuItem_Context_Tag;

		private ToolStripMenuItemEx menuItem_Context_Classification;

		private ToolStripMenuItemEx menuItem_Actions_CollapseAll;

		private ToolStripMenuItemEx menuItem_Actions_ExpandAll;

		private ToolStripSeparator menuItem_Actions_Separator7;

		private ToolStripMenuItemEx menuItem_Context_Properties;

		private ToolStripMenuItemEx menuItem_Actions_Properties;

		private ToolStripMenuItemEx menuItem_Context_MoveToFolder;

		private ToolStripMenuItemEx menuItem_Context_CopyToFolder;

		private ToolStripSeparator menuItem_Context_Separator7;

		private ToolStripMenuItemEx menuItem_Actions_MoveToFolder;

		private ToolStripMenuItemEx menuItem_Actions_CopyToFolder;

		private ToolStripSeparator menuItem_Actions_Separator4;

		protected ControlProgressBar progressBar;

		protected TableLayoutPanelEx tableLayout_Header;

		/// <summary>
		/// The Context Snooze family has ten fields, mirrored one for one by the Actions Snooze
		/// family. In both families Tomorrow, LaterThisWeek, ThisWeekend, NextWeek and Unsnooze are
		/// typed as plain ToolStripMenuItem. Through those fields only ToolStripMenuItem members
		/// are reachable, not the Ex type's.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_Snooze;

		private ToolStripMenuItemEx menuItem_Context_Snooze_LaterToday;

		private ToolStripMenuItem menuItem_Context_Snooze_Tomorrow;

		private ToolStripMenuItem menuItem_Context_Snooze_LaterThisWeek;

		private ToolStripMenuItem menuItem_Context_Snooze_ThisWeekend;

		private ToolStripMenuItem menuItem_Context_Snooze_NextWeek;

		private ToolStripMenuItem menuItem_Context_Snooze_Unsnooze;

		private ToolStripSeparator menuItem_Context_Snooze_Separator1;

		private ToolStripMenuItemEx menuItem_Context_Snooze_PickDateAndTime;

		private ToolStripSeparator menuItem_Context_Snooze_Separator2;

		/// <summary>
		/// SendLater has three fields (root, SendNow, ChangeDateTime) in the Context family,
		/// matched by the same three in the Actions family.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_SendLater;

		private ToolStripMenuItemEx menuItem_Context_SendLater_SendNow;

		private ToolStripMenuItemEx menuItem_Context_SendLater_ChangeDateTime;

		/// <summary>
		/// The Context WatchForReply family has seventeen fields, separators included. The Actions
		/// family repeats the same seventeen suffixes, so an item added or removed here needs its
		/// twin there.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_WatchForReply;

		private ToolStripSeparator menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting;

		private ToolStripSeparator menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenReplied;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime;

		private ToolStripSeparator menuItem_Context_WatchForReply_Separator1;

		private ToolStripMenuItemEx menuItem_Context_WatchForReply_StopWatching;

		private ToolStripMenuItemEx menuItem_Context_MoveToArchive;

		private ToolStripMenuItemEx menuItem_Actions_MoveToArchive;

		/// <summary>
		/// Actions counterpart of the Context Snooze family, with the same ten suffixes and the
		/// same plain-ToolStripMenuItem typing for five of them.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Actions_Snooze;

		private ToolStripMenuItemEx menuItem_Actions_Snooze_LaterToday;

		private ToolStripMenuItem menuItem_Actions_Snooze_Tomorrow;

		private ToolStripMenuItem menuItem_Actions_Snooze_LaterThisWeek;

		private ToolStripMenuItem menuItem_Actions_Snooze_ThisWeekend;

		private ToolStripMenuItem menuItem_Actions_Snooze_NextWeek;

		private ToolStripMenuItem menuItem_Actions_Snooze_Unsnooze;

		private ToolStripSeparator menuItem_Actions_Snooze_Separator1;

		private ToolStripMenuItemEx menuItem_Actions_Snooze_PickDateAndTime;

		private ToolStripSeparator menuItem_Actions_Snooze_Separator2;

		private ToolStripMenuItemEx menuItem_Actions_SendLater;

		private ToolStripMenuItemEx menuItem_Actions_SendLater_SendNow;

		private ToolStripMenuItemEx menuItem_Actions_SendLater_ChangeDateTime;

		/// <summary>
		/// Actions counterpart of the Context WatchForReply family, with the same seventeen
		/// suffixes in the same order.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Actions_WatchForReply;

		private ToolStripSeparator menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting;

		private ToolStripMenuItemEx menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting;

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

		/// <summary>
		/// The Format items and their separators are protected in both families, so derived
		/// controls can reach them directly.
		/// </summary>
		protected ToolStripMenuItemEx menuItem_Context_Format;

		protected ToolStripMenuItemEx menuItem_Context_Format_Html;

		protected ToolStripMenuItemEx menuItem_Context_Format_PlainText;

		protected ToolStripSeparator menuItem_Context_SeparatorFormat;

		protected ToolStripMenuItemEx menuItem_Actions_Format;

		protected ToolStripMenuItemEx menuItem_Actions_Format_Html;

		protected ToolStripMenuItemEx menuItem_Actions_Format_PlainText;

		protected ToolStripSeparator menuItem_Actions_SeparatorFormat;

		private ToolStripMenuItemEx menuItem_Context_EditNote;

		private ToolStripMenuItemEx menuItem_Actions_EditNote;

		private ToolStripMenuItemEx menuItem_Address_CopyName;

		/// <summary>
		/// A separate strip with three items, Reply, DoNotSendReply and ReplyWithComment, that are
		/// not part of the Context or Actions families.
		/// </summary>
		private ContextMenuStripEx menuImip;

		private ToolStripMenuItemEx menuImip_Reply;

		private ToolStripMenuItemEx menuImip_DoNotSendReply;

		private ToolStripMenuItemEx menuImip_ReplyWithComment;

		private ToolStripMenuItemEx menuItem_Actions_OpenDraft;

		/// <summary>
		/// This separator breaks the naming pattern with a separator_ prefix, so searching for
		/// menuItem_Actions_Separator will not find it.
		/// </summary>
		private ToolStripSeparator separator_Actions_OpenDraft;

		private ToolStripMenuItemEx menuItem_Context_Translate;

		private ToolStripMenuItemEx menuItem_Actions_Translate;

		/// <summary>
		/// Four ReplyWithAI trees follow: Context Reply, Context ReplyAll, Actions Reply and
		/// Actions ReplyAll. Each has ten fields with identical suffixes, so editing one tree
		/// usually means editing all four.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_Reply;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_ThankYou;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested_Never;

		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_Reply;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_ThankYou;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse;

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

		/// <summary>
		/// One ReplyWithQuickText field exists for each Reply and ReplyAll in each family, four in
		/// total.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithQuickText;

		private ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithQuickText;

		private ToolStripMenuItemEx menuItem_Actions_Reply_ReplyWithQuickText;

		private ToolStripMenuItemEx menuItem_Actions_ReplyAll_ReplyWithQuickText;

		/// <summary>
		/// The Context MoveToJunk family has a root and three choices: move only, move and
		/// blacklist the email, and move and blacklist the domain.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Context_MoveToJunk;

		private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveToJunk;

		private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistEmail;

		private ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistDomain;

		/// <summary>
		/// Actions twin of the Context MoveToJunk family, with the same root and three suffixes.
		/// </summary>
		private ToolStripMenuItemEx menuItem_Actions_MoveToJunk;

		private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_MoveToJunk;

		private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail;

		private ToolStripMenuItemEx menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain;
	}
}

/*
 * Partial declaration of a control that lists mail conversations. This part declares the selection
 * and classification-tab events, the unread-tracking and column-configuration state, the ReadOnly
 * and AllowFlagUndo switches, and the fields for four context menu strips and their items. Its one
 * method, initView, fills the incoming and outgoing column configuration pairs from
 * ColumnDefaultConfigPair presets. The MemberNotNull attribute on initView lets any caller rely on
 * the outgoing pair being set afterwards. FolderCountUpdated is derived from creatingViewCount
 * each time it is read, so it holds no state of its own.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Storage.Application.Conversation;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Rules;

namespace MailClient.UI.Controls.Mail
{
public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
{
	/// <summary>
	/// Non-nullable with no initializer, so under nullable analysis it has to be assigned before
	/// construction ends or the compiler warns.
	/// </summary>
	private ControlMailDetail messageDetail;

	/// <summary>
	/// Nullable event that stays null until a handler subscribes, so anything raising it has to use
	/// a null-conditional invoke; the two selection events below follow the same rule.
	/// </summary>
	public event EventHandler<EventArgs>? ClassificationTabsChanged;

	/// <summary>
	/// Raised when new item (mail) is selected or existing selected item is replaced.
	/// </summary>
	public event EventHandler<EventArgs>? SelectedMessageChanged;

	/// <summary>
	/// Raised when item selection is about to change.
	/// </summary>
	public event EventHandler<EventArgs>? SelectedMessageChanging;

	/// <summary>
	/// Declared without a nullable annotation or initializer, so nullable analysis treats it as
	/// assigned during construction. The unreadCount int beside it starts at zero until something
	/// writes it.
	/// </summary>
	private ConversationItemCollection unreadCollection;
	private int unreadCount;
	/// <summary>
	/// The MemberNotNull attribute on initView names this field, so the compiler counts it as
	/// initialized once initView has run.
	/// </summary>
	private ColumnDefaultConfigPair columnDefaultConfigPairOutgoing;

	/// <summary>
	/// Allows the user to undo an action when an action is applied to a flag
	/// </summary>
	public bool AllowFlagUndo { get; set; }

	/// <summary>
	/// Prevents mutations, User cannot apply changes
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	/// <summary>
	/// Computed on every read rather than stored. It is true only when creatingViewCount is exactly
	/// zero, so any other value, positive or negative, reads as false: 0 gives true, while 2 or -1
	/// gives false.
	/// </summary>
	public bool FolderCountUpdated => this.creatingViewCount == 0;

	/// <summary>
	/// Tells nullable analysis that columnDefaultConfigPairOutgoing is non-null once initView
	/// returns, so a constructor that calls initView meets the field's non-null rule without
	/// assigning it itself. The compiler checks this claim against the method body, so removing the
	/// outgoing assignment below would raise a warning here.
	/// </summary>
	[MemberNotNull(nameof(columnDefaultConfigPairOutgoing))]
	private void initView()
	{
		// The incoming pair is not listed in MemberNotNull, so this call does not vouch to the
		// compiler for its initialization the way it does for the outgoing pair.
		this.columnDefaultConfigPair = ColumnDefaultConfigPair.Conversations;
		// Meets the MemberNotNull contract. Both values are read from static members of
		// ColumnDefaultConfigPair, so repeated initView calls set the same two presets each time.
		this.columnDefaultConfigPairOutgoing = ColumnDefaultConfigPair.ConversationsOutgoing;
	}

	/// <summary>
	/// A short, so it holds -32768 to 32767; arithmetic on it is done in int, and the result must
	/// be cast back to short to store it here.
	/// </summary>
	private short abortItemCount;
	/// <summary>
	/// Non-nullable IContainer with no initializer, declared alongside the menu strip and item
	/// fields that follow.
	/// </summary>
	private IContainer components;

	/// <summary>
	/// Item context menu strip. The fields with the menuItem_Context_ prefix, separators included,
	/// carry this strip's name. Names with an extra segment, such as Export_ExportToCSV following
	/// Export, extend the name of the entry listed before them.
	/// </summary>
	private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripContext;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Open;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Print;
	/// <summary>
	/// Separators are plain ToolStripSeparator, while the action entries use ToolStripMenuItemEx.
	/// Their numbers are not in declaration order: 1, 2, 3 and 7 appear first here, and 4, 6, 9 and
	/// others appear later.
	/// </summary>
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator1;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Forward;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator2;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MarkAsRead;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MarkAsUnread;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator3;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToFolder;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CopyToFolder;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Delete;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator7;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_SaveAs;

	/// <summary>
	/// Second strip. Only menuItem_NoDataLocationContext_Open carries its prefix, and the fields
	/// right after it switch back to menuItem_Context_. Declaration order therefore does not group
	/// the fields by strip; the name prefix is the guide.
	/// </summary>
	private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripNoDataLocationContext;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_NoDataLocationContext_Open;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyToAll;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator4;
	/// <summary>
	/// Typed ToolStripCategorize rather than ToolStripMenuItemEx. The group-header Tag field uses
	/// the same type, so both strips share one categorize item type.
	/// </summary>
	private ToolStripCategorize menuItem_Context_Tag;
    private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Classification;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export_ExportToCSV;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export_ExportToHTML;

	/// <summary>
	/// Third strip, for group headers. Its menuItem_GroupHeader_ fields repeat many item-context
	/// actions, such as MarkAsRead, MoveToFolder, Delete, Flag and Print. It adds CollapseAllGroups
	/// and ExpandAllGroups, which have no item-context field.
	/// </summary>
	private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripContextGroupHeader;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_OpenItems;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_SaveAs;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator2;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MarkAsRead;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MarkAsUnread;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator4;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToFolder;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_CopyToFolder;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Delete;
	private ToolStripCategorize menuItem_GroupHeader_Tag;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Classification;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToCSV;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToHTML;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_CollapseAllGroups;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExpandAllGroups;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator1;
	/// <summary>
	/// Named Forward1 and declared next to ForwardAsAttachment and ForwardAsOriginal, while the
	/// group-header counterpart is named Forward_Forward. Any code that pairs the two strips must
	/// match these differing names exactly.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Forward1;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ForwardAsAttachment;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ForwardAsOriginal;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Resend;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator6;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_DownloadSelected;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_EditNote;
	/// <summary>
	/// The only field of type RuleFromMessageToolStripItem in this class, so it does not share the
	/// ToolStripMenuItemEx members its neighbours have.
	/// </summary>
	private RuleFromMessageToolStripItem menuItem_Context_CreateRuleFromMessage;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator8;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_DownloadSelected;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator9;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Flag;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator10;
	/// <summary>
	/// Group-header Reply, ReplyAll and Forward entries. Of these, only Forward has sub-entry
	/// fields here: Forward_Forward, ForwardAsAttachment, ForwardAsOriginal and Resend.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Reply;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ReplyAll;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Forward;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator3;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator7;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Forward_Forward;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Forward_ForwardAsAttachment;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Forward_ForwardAsOriginal;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Forward_Resend;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Flag;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Print;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator9;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CreateMeetingFromMessage;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CreateTaskFromMessage;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator8;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator5;
	/// <summary>
	/// MoveToJunk and MoveToInbox each have three sub-entry fields, and the group-header prefix
	/// repeats the same six names, so the two strips offer matching junk and inbox choices.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToJunk;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveToJunk;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistEmail;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToJunk_MoveAndBlacklistDomain;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToInbox;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToInbox_MoveToInbox;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToInbox_MoveAndRemoveEmail;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToInbox_MoveAndRemoveDomain;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToArchive;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToJunk;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToJunk_MoveToJunk;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToJunk_MoveAndBlacklistEmail;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToJunk_MoveAndBlacklistDomain;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToInbox;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToInbox_MoveToInbox;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToInbox_MoveAndRemoveEmail;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToInbox_MoveAndRemoveDomain;
	private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator6;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToArchive;
	/// <summary>
	/// Typed ControlAnimatedPopUp, the only popup-typed field declared here; the class also
	/// implements IControlWithPopup.
	/// </summary>
	private ControlAnimatedPopUp conversationPopup;
	/// <summary>
	/// WatchForReply entries. NotifyWhenNotReplied has seven preset intervals, from 30 minutes to a
	/// week, plus pick-date, current-setting and no-notification entries, and named separators set
	/// these groups apart.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenReplied;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek;
	/// <summary>
	/// Plain ToolStripMenuItem, unlike the ToolStripMenuItemEx presets beside it. Code that needs
	/// members of the Ex type cannot handle every preset through that one type.
	/// </summary>
	private ToolStripMenuItem menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply;
	private ToolStripSeparator menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting;
	private ToolStripSeparator menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification;
	private ToolStripSeparator menuItem_Context_WatchForReply_Separator1;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_WatchForReply_StopWatching;
	/// <summary>
	/// The Snooze entries mix types. LaterToday and PickDateAndTime are ToolStripMenuItemEx, while
	/// Tomorrow, LaterThisWeek, ThisWeekend, NextWeek and Unsnooze are plain ToolStripMenuItem.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Snooze;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Snooze_LaterToday;
	private ToolStripMenuItem menuItem_Context_Snooze_Tomorrow;
	private ToolStripMenuItem menuItem_Context_Snooze_LaterThisWeek;
	private ToolStripMenuItem menuItem_Context_Snooze_ThisWeekend;
	private ToolStripMenuItem menuItem_Context_Snooze_NextWeek;
	private ToolStripMenuItem menuItem_Context_Snooze_Unsnooze;
	private ToolStripSeparator menuItem_Context_Snooze_Separator1;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Snooze_PickDateAndTime;
	private ToolStripSeparator menuItem_Context_Snooze_Separator2;
	/// <summary>
	/// Sender and sender-domain blacklist entries exist for both the item and group-header strips,
	/// and each pair has its own separator field.
	/// </summary>
	private ToolStripSeparator menuItem_Context_Separator_BlackList;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_BlackListSender;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_BlackListSenderDomain;
	private ToolStripSeparator menuItem_GroupHeader_Separator_BlackList;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_BlackListSender;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_BlackListSenderDomain;
	/// <summary>
	/// Fourth strip, for filtering. FilterBy and the flagged, unread, attachment, encrypted,
	/// signed, tracking-pixel, invitation and note entries use ToolStripMenuItemEx. Its Tag entry
	/// is a ToolStripSelectCategory, unlike the ToolStripCategorize Tag fields on the other two
	/// strips.
	/// </summary>
	private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripFilterContext;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_FilterBy;
	private ToolStripSeparator menuItem_Filter_SeparatorTop;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Flagged;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Unread;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_WithAttachments;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Encrypted;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Signed;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_TrackingPixel;
	private ToolStripSelectCategory menuItem_Filter_Tag;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Invitations;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_WithNote;
	private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator11;
	/// <summary>
	/// Properties, ShowMailHeader and ShowMailSource carry the item-context prefix and follow
	/// Separator11, the highest-numbered separator under that prefix.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Properties;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowMailHeader;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowMailSource;
	/// <summary>
	/// Reply and ReplyAll each get a ReplyWithAI set of ten fields that match one for one.
	/// TellMeMore and NotInterested are each followed by two fields with one more name segment, so
	/// keeping the two sets parallel means changing both together.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_Reply;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_ThankYou;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_NotInterested_Never;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_Reply;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_ThankYou;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse;
	/// <summary>
	/// One QuickText entry each for Reply and ReplyAll, declared after the two AI sets and using
	/// the same ToolStripMenuItemEx type.
	/// </summary>
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithQuickText;
	private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithQuickText;
}
}

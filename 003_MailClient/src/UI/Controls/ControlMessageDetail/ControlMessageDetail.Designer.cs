namespace MailClient.UI.Controls.ControlMessageDetail
{
    using System.Windows.Forms;
    using MailClient.UI.Controls.ToolStripMenuItems;
    using Rules;
    using Common.UI.Controls;
    using Protocols.AI;
    using Microsoft.Extensions.DependencyInjection;
    using MailClient.Common.UI.Controls;
    using MailClient.Abstractions;

    public partial class ControlMessageDetail
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlMessageDetail));

            this.loadingTimer = new System.Windows.Forms.Timer(this.components);
            this.menuContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Context_AddToContacts = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_CopyImageToClipboard = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SaveImageAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_CopyLinkAddress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SelectAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Find = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SearchOnWeb = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward_ForwardAsAttachment = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward_ForwardAsOriginal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward_Resend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Flag = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MarkAsRead = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MarkAsUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Tag = new ToolStripMenuItems.ToolStripCategorize();
            this.menuItem_Context_Classification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Snooze = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Snooze_LaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Snooze_Tomorrow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Context_Snooze_LaterThisWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Context_Snooze_ThisWeekend = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Context_Snooze_NextWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Context_Snooze_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Snooze_PickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Snooze_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Snooze_Unsnooze = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Context_SendLater = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SendLater_SendNow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SendLater_ChangeDateTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_WatchForReply_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_WatchForReply_StopWatching = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SaveAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToJunk_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_MoveToArchive = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_CreateMeetingFromMessage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_CreateTaskFromMessage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_CreateRuleFromMessage = new Rules.RuleFromMessageToolStripItem();
            this.menuItem_Context_EditNote = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Format = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Format_Html = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Format_PlainText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SeparatorFormat = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Properties = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ViewHeader = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ViewSource = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Zoom = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ZoomIncrease = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ZoomDecrease = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ZoomOriginal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.panelCurtain = new System.Windows.Forms.Panel();
            this.antiphishingLinkView = new AntiphishingLinkView();
            this.header = new controlHeader();
            this.menuAddress = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Address_SendMail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Address_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Address_AddContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_AddAllContacts = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_CopyAddress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_CopyAllAddresses = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Address_CommunicationHistory = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_AttachmentHistory = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Address_CreateFilterFrom = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Address_SelectAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuAttachment = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuActions = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Actions_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Reply_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ReplyAll_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Forward_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Forward_ForwardAsAttachment = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Forward_ForwardAsOriginal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Forward_Resend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_CollapseAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ExpandAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Flag = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MarkAsRead = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MarkAsUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Tag = new ToolStripMenuItems.ToolStripCategorize();
            this.menuItem_Actions_Classification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Snooze = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Snooze_LaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Snooze_Tomorrow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Actions_Snooze_LaterThisWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Actions_Snooze_ThisWeekend = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Actions_Snooze_NextWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Actions_Snooze_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Snooze_PickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Snooze_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Snooze_Unsnooze = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Actions_SendLater = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_SendLater_SendNow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_SendLater_ChangeDateTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_WatchForReply_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_WatchForReply_StopWatching = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_SaveAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MoveToJunk_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_MoveToArchive = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_CreateMeetingFromMessage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_CreateTaskFromMessage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_CreateRuleFromMessage = new Rules.RuleFromMessageToolStripItem();
            this.menuItem_Actions_EditNote = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Separator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Format = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Format_Html = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_Format_PlainText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_SeparatorFormat = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_Properties = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ViewMailHeader = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Actions_ViewMailSource = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.progressBar = new ControlProgressBar();
            this.tableLayout_Header = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.menuItem_Address_CopyName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuImip = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuImip_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuImip_DoNotSendReply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuImip_ReplyWithComment = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.separator_Actions_OpenDraft = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Actions_OpenDraft = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();

            this.menuContext.SuspendLayout();
            this.menuAddress.SuspendLayout();
            this.menuActions.SuspendLayout();
            this.menuImip.SuspendLayout();
            this.tableLayout_Header.SuspendLayout();
            this.SuspendLayout();

            // 
            // loadingTimer
            // 
            this.loadingTimer.Interval = 500;
            this.loadingTimer.Tick += new System.EventHandler(this.loadingTimer_Tick);

            // 
            // menuContext
            // 
            this.menuContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_AddToContacts,
            this.menuItem_Context_Separator1,
            this.menuItem_Context_CopyImageToClipboard,
            this.menuItem_Context_SaveImageAs,
            this.menuItem_Context_CopyLinkAddress,
            this.menuItem_Context_Separator2,
            this.menuItem_Context_Copy,
            this.menuItem_Context_SelectAll,
            this.menuItem_Context_Find,
            this.menuItem_Context_SearchOnWeb,
            this.menuItem_Context_Separator3,
            this.menuItem_Context_Reply,
            this.menuItem_Context_ReplyAll,
            this.menuItem_Context_Forward,
            this.menuItem_Context_Forward_Resend,
            this.menuItem_Context_Separator4,
            this.menuItem_Context_Flag,
            this.menuItem_Context_MarkAsRead,
            this.menuItem_Context_MarkAsUnread,
            this.menuItem_Context_Tag,
            this.menuItem_Context_Classification,
            this.menuItem_Context_Snooze,
            this.menuItem_Context_SendLater,
            this.menuItem_Context_WatchForReply,
            this.menuItem_Context_Separator5,
            this.menuItem_Context_SaveAs,
            this.menuItem_Context_SaveAttachments,
            this.menuItem_Context_Delete,
            this.menuItem_Context_Separator6,
            this.menuItem_Context_CopyToFolder,
            this.menuItem_Context_MoveToFolder,
            this.menuItem_Context_MoveToJunk,
            this.menuItem_Context_MoveToArchive,
            this.menuItem_Context_Separator7,
            this.menuItem_Context_Print,
            this.menuItem_Context_Separator8,
            this.menuItem_Context_CreateMeetingFromMessage,
            this.menuItem_Context_CreateTaskFromMessage,
            this.menuItem_Context_CreateRuleFromMessage,
            this.menuItem_Context_EditNote,
            this.menuItem_Context_Translate,
            this.menuItem_Context_Separator9,
            this.menuItem_Context_Format,
            this.menuItem_Context_SeparatorFormat,
            this.menuItem_Context_Properties,
            this.menuItem_Context_ViewHeader,
            this.menuItem_Context_ViewSource,
            this.menuItem_Context_Separator10,
            this.menuItem_Context_Zoom});
            this.menuContext.Name = "contextMenu";
            resources.ApplyResources(this.menuContext, "menuContext");
            this.menuContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuContext_Opening);

            // 
            // menuItem_Context_AddToContacts
            // 
            this.menuItem_Context_AddToContacts.Name = "menuItem_Context_AddToContacts";
            resources.ApplyResources(this.menuItem_Context_AddToContacts, "menuItem_Context_AddToContacts");
            this.menuItem_Context_AddToContacts.Click += new System.EventHandler(this.menuItem_Context_AddToContacts_Click);

            // 
            // menuItem_Context_Separator1
            // 
            this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
            resources.ApplyResources(this.menuItem_Context_Separator1, "menuItem_Context_Separator1");

            // 
            // menuItem_Context_CopyImageToClipboard
            // 
            this.menuItem_Context_CopyImageToClipboard.Name = "menuItem_Context_CopyImageToClipboard";
            resources.ApplyResources(this.menuItem_Context_CopyImageToClipboard, "menuItem_Context_CopyImageToClipboard");
            this.menuItem_Context_CopyImageToClipboard.Click += new System.EventHandler(this.menuItem_Context_CopyImageToClipboard_Click);

            // 
            // menuItem_Context_SaveImageAs
            // 
            this.menuItem_Context_SaveImageAs.Name = "menuItem_Context_SaveImageAs";
            resources.ApplyResources(this.menuItem_Context_SaveImageAs, "menuItem_Context_SaveImageAs");
            this.menuItem_Context_SaveImageAs.Click += new System.EventHandler(this.menuItem_Context_SaveImageAs_Click);

            // 
            // menuItem_Context_CopyLinkAddress
            // 
            this.menuItem_Context_CopyLinkAddress.Name = "menuItem_Context_CopyLinkAddress";
            resources.ApplyResources(this.menuItem_Context_CopyLinkAddress, "menuItem_Context_CopyLinkAddress");
            this.menuItem_Context_CopyLinkAddress.Click += new System.EventHandler(this.menuItem_Context_CopyLinkAddress_Click);

            // 
            // menuItem_Context_Separator2
            // 
            this.menuItem_Context_Separator2.Name = "menuItem_Context_Separator2";
            resources.ApplyResources(this.menuItem_Context_Separator2, "menuItem_Context_Separator2");

            // 
            // menuItem_Context_Copy
            // 
            this.menuItem_Context_Copy.Name = "menuItem_Context_Copy";
            resources.ApplyResources(this.menuItem_Context_Copy, "menuItem_Context_Copy");
            this.menuItem_Context_Copy.Click += new System.EventHandler(this.menuItem_Context_Copy_Click);

            // 
            // menuItem_Context_SelectAll
            // 
            this.menuItem_Context_SelectAll.Name = "menuItem_Context_SelectAll";
            resources.ApplyResources(this.menuItem_Context_SelectAll, "menuItem_Context_SelectAll");
            this.menuItem_Context_SelectAll.Click += new System.EventHandler(this.menuItem_Context_SelectAll_Click);

            // 
            // menuItem_Context_Find
            // 
            this.menuItem_Context_Find.Name = "menuItem_Context_Find";
            resources.ApplyResources(this.menuItem_Context_Find, "menuItem_Context_Find");
            this.menuItem_Context_Find.Click += new System.EventHandler(this.menuItem_Context_Find_Click);

            // 
            // menuItem_Context_SearchOnWeb
            // 
            this.menuItem_Context_SearchOnWeb.Name = "menuItem_Context_SearchOnWeb";
            resources.ApplyResources(this.menuItem_Context_SearchOnWeb, "menuItem_Context_SearchOnWeb");
            this.menuItem_Context_SearchOnWeb.Click += new System.EventHandler(this.menuItem_Context_SearchOnWeb_Click);

            // 
            // menuItem_Context_Separator3
            // 
            this.menuItem_Context_Separator3.Name = "menuItem_Context_Separator3";
            resources.ApplyResources(this.menuItem_Context_Separator3, "menuItem_Context_Separator3");

            // 
            // menuItem_Context_Reply
            // 
            this.menuItem_Context_Reply.Name = "menuItem_Context_Reply";
            resources.ApplyResources(this.menuItem_Context_Reply, "menuItem_Context_Reply");
            this.menuItem_Context_Reply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Reply_ReplyWithAI,
            this.menuItem_Context_Reply_ReplyWithQuickText});
            this.menuItem_Context_Reply.Click += new System.EventHandler(this.menuItem_Context_Reply_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI
            // 
            this.menuItem_Context_Reply_ReplyWithAI.Name = "menuItem_Context_Reply_ReplyWithAI";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI, "menuItem_Context_Reply_ReplyWithAI");
            this.menuItem_Context_Reply_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Reply_ReplyWithAI_Reply,
            this.menuItem_Context_Reply_ReplyWithAI_ThankYou,
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested,
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore,
            this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse});
            this.menuItem_Context_Reply_ReplyWithAI.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);
            this.menuItem_Context_Reply_ReplyWithAI.Tag = ReplyWithAI.Reply;

            // 
            // menuItem_Context_Reply_ReplyWithAI_Reply
            // 
            this.menuItem_Context_Reply_ReplyWithAI_Reply.Name = "menuItem_Context_Reply_ReplyWithAI_Reply";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_Reply, "menuItem_Context_Reply_ReplyWithAI_Reply");
            this.menuItem_Context_Reply_ReplyWithAI_Reply.Tag = ReplyWithAI.Reply;
            this.menuItem_Context_Reply_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_ThankYou
            // 
            this.menuItem_Context_Reply_ReplyWithAI_ThankYou.Name = "menuItem_Context_Reply_ReplyWithAI_ThankYou";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_ThankYou, "menuItem_Context_Reply_ReplyWithAI_ThankYou");
            this.menuItem_Context_Reply_ReplyWithAI_ThankYou.Tag = ReplyWithAI.ThankYou;
            this.menuItem_Context_Reply_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_TellMeMore
            // 
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore.Name = "menuItem_Context_Reply_ReplyWithAI_TellMeMore";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_TellMeMore, "menuItem_Context_Reply_ReplyWithAI_TellMeMore");
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested, this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure });
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested
            // 
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested, "menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested");
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure
            // 
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure, "menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure");
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure.Tag = ReplyWithAI.NotSure;
            this.menuItem_Context_Reply_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_NotInterested
            // 
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested.Name = "menuItem_Context_Reply_ReplyWithAI_NotInterested";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_NotInterested, "menuItem_Context_Reply_ReplyWithAI_NotInterested");
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime, this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never });
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime
            // 
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime");
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Tag = ReplyWithAI.MaybeNextTime;
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_NotInterested_Never
            // 
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never.Name = "menuItem_Context_Reply_ReplyWithAI_NotInterested_Never";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never, "menuItem_Context_Reply_ReplyWithAI_NotInterested_Never");
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Context_Reply_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse
            // 
            this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse");
            this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse.Tag = ReplyWithAI.Resolve;
            this.menuItem_Context_Reply_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_Context_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Context_Reply_ReplyWithQuickText
            // 
            this.menuItem_Context_Reply_ReplyWithQuickText.Name = "menuItem_Context_Reply_ReplyWithQuickText";
            resources.ApplyResources(this.menuItem_Context_Reply_ReplyWithQuickText, "menuItem_Context_Reply_ReplyWithQuickText");
            this.menuItem_Context_Reply_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("-")});
            this.menuItem_Context_Reply_ReplyWithQuickText.DropDownOpening += this.ReplyWithQuickTextsContextOpening;

            // 
            // menuItem_Context_ReplyAll
            // 
            this.menuItem_Context_ReplyAll.Name = "menuItem_Context_ReplyAll";
            resources.ApplyResources(this.menuItem_Context_ReplyAll, "menuItem_Context_ReplyAll");
            this.menuItem_Context_ReplyAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_ReplyAll_ReplyWithAI,
            this.menuItem_Context_ReplyAll_ReplyWithQuickText});
            this.menuItem_Context_ReplyAll.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI.Name = "menuItem_Context_ReplyAll_ReplyWithAI";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI, "menuItem_Context_ReplyAll_ReplyWithAI");
            this.menuItem_Context_ReplyAll_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_ReplyAll_ReplyWithAI_Reply,
            this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou,
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested,
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore,
            this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse});
            this.menuItem_Context_ReplyAll_ReplyWithAI.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);
            this.menuItem_Context_ReplyAll_ReplyWithAI.Tag = ReplyWithAI.Reply;

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_Reply
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_Reply.Name = "menuItem_Context_ReplyAll_ReplyWithAI_Reply";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_Reply, "menuItem_Context_ReplyAll_ReplyWithAI_Reply");
            this.menuItem_Context_ReplyAll_ReplyWithAI_Reply.Tag = ReplyWithAI.Reply;
            this.menuItem_Context_ReplyAll_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_ThankYou
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou.Name = "menuItem_Context_ReplyAll_ReplyWithAI_ThankYou";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou, "menuItem_Context_ReplyAll_ReplyWithAI_ThankYou");
            this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou.Tag = ReplyWithAI.ThankYou;
            this.menuItem_Context_ReplyAll_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore.Name = "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore, "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore");
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested, this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure });
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested, "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested");
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure, "menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure");
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Tag = ReplyWithAI.NotSure;
            this.menuItem_Context_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_NotInterested
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested.Name = "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested, "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested");
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime, this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never });
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime");
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Tag = ReplyWithAI.MaybeNextTime;
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never.Name = "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never, "menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never");
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Context_ReplyAll_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse
            // 
            this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse");
            this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Tag = ReplyWithAI.Resolve;
            this.menuItem_Context_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Context_ReplyAll_ReplyWithQuickText
            // 
            this.menuItem_Context_ReplyAll_ReplyWithQuickText.Name = "menuItem_Context_ReplyAll_ReplyWithQuickText";
            resources.ApplyResources(this.menuItem_Context_ReplyAll_ReplyWithQuickText, "menuItem_Context_ReplyAll_ReplyWithQuickText");
            this.menuItem_Context_ReplyAll_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("-")});
            this.menuItem_Context_ReplyAll_ReplyWithQuickText.DropDownOpening += this.ReplyAllWithQuickTextsContextOpening;

            // 
            // menuItem_Context_Forward
            // 
            this.menuItem_Context_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Forward_Forward,
            this.menuItem_Context_Forward_ForwardAsAttachment,
            this.menuItem_Context_Forward_ForwardAsOriginal});
            this.menuItem_Context_Forward.Name = "menuItem_Context_Forward";
            resources.ApplyResources(this.menuItem_Context_Forward, "menuItem_Context_Forward");
            this.menuItem_Context_Forward.Click += new System.EventHandler(this.menuItem_Context_Forward_Click);

            // 
            // menuItem_Context_Forward_Forward
            // 
            this.menuItem_Context_Forward_Forward.Name = "menuItem_Context_Forward_Forward";
            resources.ApplyResources(this.menuItem_Context_Forward_Forward, "menuItem_Context_Forward_Forward");
            this.menuItem_Context_Forward_Forward.Click += new System.EventHandler(this.menuItem_Context_Forward_Click);

            // 
            // menuItem_Context_Forward_ForwardAsAttachment
            // 
            this.menuItem_Context_Forward_ForwardAsAttachment.Name = "menuItem_Context_Forward_ForwardAsAttachment";
            resources.ApplyResources(this.menuItem_Context_Forward_ForwardAsAttachment, "menuItem_Context_Forward_ForwardAsAttachment");
            this.menuItem_Context_Forward_ForwardAsAttachment.Click += new System.EventHandler(this.menuItem_Context_ForwardAsAttachment_Click);

            // 
            // menuItem_Context_Forward_ForwardAsOriginal
            // 
            this.menuItem_Context_Forward_ForwardAsOriginal.Name = "menuItem_Context_Forward_ForwardAsOriginal";
            resources.ApplyResources(this.menuItem_Context_Forward_ForwardAsOriginal, "menuItem_Context_Forward_ForwardAsOriginal");
            this.menuItem_Context_Forward_ForwardAsOriginal.Click += new System.EventHandler(this.menuItem_Context_ForwardAsOriginal_Click);

            // 
            // menuItem_Context_Forward_Resend
            // 
            this.menuItem_Context_Forward_Resend.Name = "menuItem_Context_Forward_Resend";
            resources.ApplyResources(this.menuItem_Context_Forward_Resend, "menuItem_Context_Forward_Resend");
            this.menuItem_Context_Forward_Resend.Click += new System.EventHandler(this.menuItem_Context_Resend_Click);

            // 
            // menuItem_Context_Separator4
            // 
            this.menuItem_Context_Separator4.Name = "menuItem_Context_Separator4";
            resources.ApplyResources(this.menuItem_Context_Separator4, "menuItem_Context_Separator4");

            // 
            // menuItem_Context_Flag
            // 
            this.menuItem_Context_Flag.Name = "menuItem_Context_Flag";
            resources.ApplyResources(this.menuItem_Context_Flag, "menuItem_Context_Flag");
            this.menuItem_Context_Flag.Click += new System.EventHandler(this.menuItem_Context_FollowUp_Click);

            // 
            // menuItem_Context_MarkAsRead
            // 
            this.menuItem_Context_MarkAsRead.Name = "menuItem_Context_MarkAsRead";
            resources.ApplyResources(this.menuItem_Context_MarkAsRead, "menuItem_Context_MarkAsRead");
            this.menuItem_Context_MarkAsRead.Click += new System.EventHandler(this.menuItem_Context_MarkAsRead_Click);

            // 
            // menuItem_Context_MarkAsUnread
            // 
            this.menuItem_Context_MarkAsUnread.Name = "menuItem_Context_MarkAsUnread";
            resources.ApplyResources(this.menuItem_Context_MarkAsUnread, "menuItem_Context_MarkAsUnread");
            this.menuItem_Context_MarkAsUnread.Click += new System.EventHandler(this.menuItem_Context_MarkAsUnread_Click);

            // 
            // menuItem_Context_Tag
            // 
            this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
            this.menuItem_Context_Tag.ParentItemType = global::MailClient.Storage.Application.ItemType.Email;
            this.menuItem_Context_Tag.ShowCategoryTreeOnFirstUse = true;
            resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
            this.menuItem_Context_Tag.UseActiveItems = false;

            // 
            // menuItem_Context_Classification
            // 
            this.menuItem_Context_Classification.Name = "menuItem_Context_Classification";
            resources.ApplyResources(this.menuItem_Context_Classification, "menuItem_Context_Classification");
            this.menuItem_Context_Classification.DropDownOpening += this.menuItem_Context_Classification_DropDownOpening;
            this.menuItem_Context_Classification.DropDownItemClicked += this.menuItem_Context_Classification_DropDownItemClicked;

            // 
            // menuItem_Context_Snooze
            // 
            this.menuItem_Context_Snooze.Name = "menuItem_Context_Snooze";
            resources.ApplyResources(this.menuItem_Context_Snooze, "menuItem_Context_Snooze");
            this.menuItem_Context_Snooze.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Snooze_LaterToday,
            this.menuItem_Context_Snooze_Tomorrow,
            this.menuItem_Context_Snooze_LaterThisWeek,
            this.menuItem_Context_Snooze_ThisWeekend,
            this.menuItem_Context_Snooze_NextWeek,
            this.menuItem_Context_Snooze_Separator1,
            this.menuItem_Context_Snooze_PickDateAndTime,
            this.menuItem_Context_Snooze_Separator2,
            this.menuItem_Context_Snooze_Unsnooze});
            this.menuItem_Context_Snooze.DropDownOpening += this.menuItem_Context_Snooze_DropDownOpening;

            // 
            // menuItem_Context_Snooze_LaterToday
            // 
            this.menuItem_Context_Snooze_LaterToday.Name = "menuItem_Context_Snooze_LaterToday";
            resources.ApplyResources(this.menuItem_Context_Snooze_LaterToday, "menuItem_Context_Snooze_LaterToday");
            this.menuItem_Context_Snooze_LaterToday.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_Snooze_Tomorrow
            // 
            this.menuItem_Context_Snooze_Tomorrow.Name = "menuItem_Context_Snooze_Tomorrow";
            resources.ApplyResources(this.menuItem_Context_Snooze_Tomorrow, "menuItem_Context_Snooze_Tomorrow");
            this.menuItem_Context_Snooze_Tomorrow.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_Snooze_LaterThisWeek
            // 
            this.menuItem_Context_Snooze_LaterThisWeek.Name = "menuItem_Context_Snooze_LaterThisWeek";
            resources.ApplyResources(this.menuItem_Context_Snooze_LaterThisWeek, "menuItem_Context_Snooze_LaterThisWeek");
            this.menuItem_Context_Snooze_LaterThisWeek.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_Snooze_ThisWeekend
            // 
            this.menuItem_Context_Snooze_ThisWeekend.Name = "menuItem_Context_Snooze_ThisWeekend";
            resources.ApplyResources(this.menuItem_Context_Snooze_ThisWeekend, "menuItem_Context_Snooze_ThisWeekend");
            this.menuItem_Context_Snooze_ThisWeekend.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_Snooze_NextWeek
            // 
            this.menuItem_Context_Snooze_NextWeek.Name = "menuItem_Context_Snooze_NextWeek";
            resources.ApplyResources(this.menuItem_Context_Snooze_NextWeek, "menuItem_Context_Snooze_NextWeek");
            this.menuItem_Context_Snooze_NextWeek.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_Snooze_Separator1
            // 
            this.menuItem_Context_Snooze_Separator1.Name = "menuItem_Context_Snooze_Separator1";
            resources.ApplyResources(this.menuItem_Context_Snooze_Separator1, "menuItem_Context_Snooze_Separator1");

            // 
            // menuItem_Context_Snooze_PickDateAndTime
            // 
            this.menuItem_Context_Snooze_PickDateAndTime.Name = "menuItem_Context_Snooze_PickDateAndTime";
            resources.ApplyResources(this.menuItem_Context_Snooze_PickDateAndTime, "menuItem_Context_Snooze_PickDateAndTime");
            this.menuItem_Context_Snooze_PickDateAndTime.Click += this.menuItem_Context_Snooze_PickDateAndTime_Click;

            // 
            // menuItem_Context_Snooze_Separator2
            // 
            this.menuItem_Context_Snooze_Separator2.Name = "menuItem_Context_Snooze_Separator2";
            resources.ApplyResources(this.menuItem_Context_Snooze_Separator2, "menuItem_Context_Snooze_Separator2");

            // 
            // menuItem_Context_Snooze_Unsnooze
            // 
            this.menuItem_Context_Snooze_Unsnooze.Name = "menuItem_Context_Snooze_Unsnooze";
            resources.ApplyResources(this.menuItem_Context_Snooze_Unsnooze, "menuItem_Context_Snooze_Unsnooze");
            this.menuItem_Context_Snooze_Unsnooze.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Context_SendLater
            // 
            this.menuItem_Context_SendLater.Name = "menuItem_Context_SendLater";
            resources.ApplyResources(this.menuItem_Context_SendLater, "menuItem_Context_SendLater");
            this.menuItem_Context_SendLater.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_SendLater_SendNow,
            this.menuItem_Context_SendLater_ChangeDateTime});

            // 
            // menuItem_Context_SendLater_SendNow
            // 
            this.menuItem_Context_SendLater_SendNow.Name = "menuItem_Context_SendLater_SendNow";
            resources.ApplyResources(this.menuItem_Context_SendLater_SendNow, "menuItem_Context_SendLater_SendNow");
            this.menuItem_Context_SendLater_SendNow.Click += this.menuItem_Context_SendLater_SendNow_Click;

            // 
            // menuItem_Context_SendLater_ChangeDateTime
            // 
            this.menuItem_Context_SendLater_ChangeDateTime.Name = "menuItem_Context_SendLater_ChangeDateTime";
            resources.ApplyResources(this.menuItem_Context_SendLater_ChangeDateTime, "menuItem_Context_SendLater_ChangeDateTime");
            this.menuItem_Context_SendLater_ChangeDateTime.Click += this.menuItem_Context_SendLater_ChangeDateTime_Click;

            // 
            // menuItem_Context_WatchForReply
            // 
            this.menuItem_Context_WatchForReply.Name = "menuItem_Context_WatchForReply";
            resources.ApplyResources(this.menuItem_Context_WatchForReply, "menuItem_Context_WatchForReply");
            this.menuItem_Context_WatchForReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_WatchForReply_NotifyWhenReplied,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied,
            this.menuItem_Context_WatchForReply_Separator1,
            this.menuItem_Context_WatchForReply_StopWatching});
            this.menuItem_Context_WatchForReply.DropDownOpening += this.menuItem_Context_WatchForReply_DropDownOpening;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenReplied
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenReplied.Name = "menuItem_Context_WatchForReply_NotifyWhenReplied";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenReplied, "menuItem_Context_WatchForReply_NotifyWhenReplied");
            this.menuItem_Context_WatchForReply_NotifyWhenReplied.Click += this.menuItem_Context_WatchForReply_Click;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied, "menuItem_Context_WatchForReply_NotifyWhenNotReplied");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification,
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification});
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownOpening += this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneHalfHourAfterSend;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneHourAfterSend;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.ThreeHoursAfterSend;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.LaterToday;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.Tomorrow;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneDayAfterSend;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek";
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneWeekAfterSend;
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting");

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting
            // 
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting";

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NoNotification;

            // 
            // menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification
            // 
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification");
            this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Context_WatchForReply_Separator1
            // 
            this.menuItem_Context_WatchForReply_Separator1.Name = "menuItem_Context_WatchForReply_Separator1";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_Separator1, "menuItem_Context_WatchForReply_Separator1");

            // 
            // menuItem_Context_WatchForReply_StopWatching
            // 
            this.menuItem_Context_WatchForReply_StopWatching.Name = "menuItem_Context_WatchForReply_StopWatching";
            resources.ApplyResources(this.menuItem_Context_WatchForReply_StopWatching, "menuItem_Context_WatchForReply_StopWatching");
            this.menuItem_Context_WatchForReply_StopWatching.Click += this.menuItem_Context_WatchForReply_StopWatching_Click;

            // 
            // menuItem_Context_Separator5
            // 
            this.menuItem_Context_Separator5.Name = "menuItem_Context_Separator5";
            resources.ApplyResources(this.menuItem_Context_Separator5, "menuItem_Context_Separator5");

            // 
            // menuItem_Context_SaveAs
            // 
            this.menuItem_Context_SaveAs.Name = "menuItem_Context_SaveAs";
            resources.ApplyResources(this.menuItem_Context_SaveAs, "menuItem_Context_SaveAs");
            this.menuItem_Context_SaveAs.Click += new System.EventHandler(this.menuItem_Context_Save_Click);

            // 
            // menuItem_Context_SaveAttachments
            // 
            this.menuItem_Context_SaveAttachments.Name = "menuItem_Context_SaveAttachments";
            resources.ApplyResources(this.menuItem_Context_SaveAttachments, "menuItem_Context_SaveAttachments");
            this.menuItem_Context_SaveAttachments.Click += new System.EventHandler(this.menuItem_Context_SaveAttachments_Click);

            // 
            // menuItem_Context_Delete
            // 
            this.menuItem_Context_Delete.Name = "menuItem_Context_Delete";
            resources.ApplyResources(this.menuItem_Context_Delete, "menuItem_Context_Delete");
            this.menuItem_Context_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);

            // 
            // menuItem_Context_Separator6
            // 
            this.menuItem_Context_Separator6.Name = "menuItem_Context_Separator6";
            resources.ApplyResources(this.menuItem_Context_Separator6, "menuItem_Context_Separator6");

            // 
            // menuItem_Context_CopyToFolder
            // 
            this.menuItem_Context_CopyToFolder.Name = "menuItem_Context_CopyToFolder";
            resources.ApplyResources(this.menuItem_Context_CopyToFolder, "menuItem_Context_CopyToFolder");
            this.menuItem_Context_CopyToFolder.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);

            // 
            // menuItem_Context_MoveToFolder
            // 
            this.menuItem_Context_MoveToFolder.Name = "menuItem_Context_MoveToFolder";
            resources.ApplyResources(this.menuItem_Context_MoveToFolder, "menuItem_Context_MoveToFolder");
            this.menuItem_Context_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);

            // 
            // menuItem_Context_MoveToJunk
            // 
            this.menuItem_Context_MoveToJunk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_MoveToJunk_MoveToJunk,
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail,
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain});
            this.menuItem_Context_MoveToJunk.Name = "menuItem_Context_MoveToJunk";
            resources.ApplyResources(this.menuItem_Context_MoveToJunk, "menuItem_Context_MoveToJunk");
            this.menuItem_Context_MoveToJunk.Click += new System.EventHandler(this.menuItem_Context_MoveToJunk_Click);

            // 
            // menuItem_Context_MoveToJunk_MoveToJunk
            // 
            this.menuItem_Context_MoveToJunk_MoveToJunk.Name = "menuItem_Context_MoveToJunk_MoveToJunk";
            resources.ApplyResources(this.menuItem_Context_MoveToJunk_MoveToJunk, "menuItem_Context_MoveToJunk_MoveToJunk");
            this.menuItem_Context_MoveToJunk_MoveToJunk.Click += new System.EventHandler(this.menuItem_Context_MoveToJunk_MoveToJunk_Click);

            // 
            // menuItem_Context_MoveToJunk_MoveAndBlacklistEmail
            // 
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail.Name = "menuItem_Context_MoveToJunk_MoveAndBlacklistEmail";
            resources.ApplyResources(this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail, "menuItem_Context_MoveToJunk_MoveAndBlacklistEmail");
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail.Click += new System.EventHandler(this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click);

            // 
            // menuItem_Context_MoveToJunk_MoveAndBlacklistDomain
            // 
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain.Name = "menuItem_Context_MoveToJunk_MoveAndBlacklistDomain";
            resources.ApplyResources(this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain, "menuItem_Context_MoveToJunk_MoveAndBlacklistDomain");
            this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain.Click += new System.EventHandler(this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click);

            // 
            // menuItem_Context_MoveToArchive
            // 
            this.menuItem_Context_MoveToArchive.Name = "menuItem_Context_MoveToArchive";
            resources.ApplyResources(this.menuItem_Context_MoveToArchive, "menuItem_Context_MoveToArchive");
            this.menuItem_Context_MoveToArchive.Click += new System.EventHandler(this.menuItem_Context_MoveToArchive_Click);

            // 
            // menuItem_Context_Separator7
            // 
            this.menuItem_Context_Separator7.Name = "menuItem_Context_Separator7";
            resources.ApplyResources(this.menuItem_Context_Separator7, "menuItem_Context_Separator7");

            // 
            // menuItem_Context_Print
            // 
            this.menuItem_Context_Print.Name = "menuItem_Context_Print";
            resources.ApplyResources(this.menuItem_Context_Print, "menuItem_Context_Print");
            this.menuItem_Context_Print.Click += new System.EventHandler(this.menuItem_Context_Print_Click);

            // 
            // menuItem_Context_Separator8
            // 
            this.menuItem_Context_Separator8.Name = "menuItem_Context_Separator8";
            resources.ApplyResources(this.menuItem_Context_Separator8, "menuItem_Context_Separator8");

            // 
            // menuItem_Context_CreateMeetingFromMessage
            // 
            this.menuItem_Context_CreateMeetingFromMessage.Name = "menuItem_Context_CreateMeetingFromMessage";
            resources.ApplyResources(this.menuItem_Context_CreateMeetingFromMessage, "menuItem_Context_CreateMeetingFromMessage");
            this.menuItem_Context_CreateMeetingFromMessage.Click += new System.EventHandler(this.menuItem_Context_CreateMeetingFromMessage_Click);

            // 
            // menuItem_Context_CreateTaskFromMessage
            // 
            this.menuItem_Context_CreateTaskFromMessage.Name = "menuItem_Context_CreateTaskFromMessage";
            resources.ApplyResources(this.menuItem_Context_CreateTaskFromMessage, "menuItem_Context_CreateTaskFromMessage");
            this.menuItem_Context_CreateTaskFromMessage.Click += new System.EventHandler(this.menuItem_Context_CreateTaskFromMessage_Click);

            // 
            // menuItem_Context_CreateRuleFromMessage
            // 
            this.menuItem_Context_CreateRuleFromMessage.Account = null;
            this.menuItem_Context_CreateRuleFromMessage.Mail = null;
            this.menuItem_Context_CreateRuleFromMessage.Name = "menuItem_Context_CreateRuleFromMessage";
            this.menuItem_Context_CreateRuleFromMessage.ParentForm = null;
            resources.ApplyResources(this.menuItem_Context_CreateRuleFromMessage, "menuItem_Context_CreateRuleFromMessage");

            // 
            // menuItem_Context_EditNote
            // 
            this.menuItem_Context_EditNote.Name = "menuItem_Context_EditNote";
            resources.ApplyResources(this.menuItem_Context_EditNote, "menuItem_Context_EditNote");
            this.menuItem_Context_EditNote.Click += new System.EventHandler(this.menuItem_Context_EditNote_Click);

            // 
            // menuItem_Context_Translate
            // 
            this.menuItem_Context_Translate.Name = "menuItem_Context_Translate";
            resources.ApplyResources(this.menuItem_Context_Translate, "menuItem_Context_Translate");
            this.menuItem_Context_Translate.Click += new System.EventHandler(this.menuItem_Context_Translate_Click);

            // 
            // menuItem_Context_Separator9
            // 
            this.menuItem_Context_Separator9.Name = "menuItem_Context_Separator9";
            resources.ApplyResources(this.menuItem_Context_Separator9, "menuItem_Context_Separator9");

            // 
            // menuItem_Context_Format
            // 
            this.menuItem_Context_Format.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_Format_Html, this.menuItem_Context_Format_PlainText });
            this.menuItem_Context_Format.Name = "menuItem_Context_Format";
            resources.ApplyResources(this.menuItem_Context_Format, "menuItem_Context_Format");

            // 
            // menuItem_Context_Format_Html
            // 
            this.menuItem_Context_Format_Html.Name = "menuItem_Context_Format_Html";
            resources.ApplyResources(this.menuItem_Context_Format_Html, "menuItem_Context_Format_Html");

            // 
            // menuItem_Context_Format_PlainText
            // 
            this.menuItem_Context_Format_PlainText.Name = "menuItem_Context_Format_PlainText";
            resources.ApplyResources(this.menuItem_Context_Format_PlainText, "menuItem_Context_Format_PlainText");

            // 
            // menuItem_Context_SeparatorFormat
            // 
            this.menuItem_Context_SeparatorFormat.Name = "menuItem_Context_SeparatorFormat";
            resources.ApplyResources(this.menuItem_Context_SeparatorFormat, "menuItem_Context_SeparatorFormat");

            // 
            // menuItem_Context_Properties
            // 
            this.menuItem_Context_Properties.Name = "menuItem_Context_Properties";
            resources.ApplyResources(this.menuItem_Context_Properties, "menuItem_Context_Properties");
            this.menuItem_Context_Properties.Click += new System.EventHandler(this.menuItem_Context_Properties_Click);

            // 
            // menuItem_Context_ViewHeader
            // 
            this.menuItem_Context_ViewHeader.Name = "menuItem_Context_ViewHeader";
            resources.ApplyResources(this.menuItem_Context_ViewHeader, "menuItem_Context_ViewHeader");
            this.menuItem_Context_ViewHeader.Click += new System.EventHandler(this.menuItem_Context_ViewHeader_Click);

            // 
            // menuItem_Context_ViewSource
            // 
            this.menuItem_Context_ViewSource.Name = "menuItem_Context_ViewSource";
            resources.ApplyResources(this.menuItem_Context_ViewSource, "menuItem_Context_ViewSource");
            this.menuItem_Context_ViewSource.Click += new System.EventHandler(this.menuItem_Context_ViewSource_Click);

            // 
            // menuItem_Context_Separator10
            // 
            this.menuItem_Context_Separator10.Name = "menuItem_Context_Separator10";
            resources.ApplyResources(this.menuItem_Context_Separator10, "menuItem_Context_Separator10");

            // 
            // menuItem_Context_Zoom
            // 
            this.menuItem_Context_Zoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_ZoomIncrease,
            this.menuItem_Context_ZoomDecrease,
            this.menuItem_Context_ZoomOriginal});
            this.menuItem_Context_Zoom.Name = "menuItem_Context_Zoom";
            resources.ApplyResources(this.menuItem_Context_Zoom, "menuItem_Context_Zoom");

            // 
            // menuItem_Context_ZoomIncrease
            // 
            this.menuItem_Context_ZoomIncrease.Name = "menuItem_Context_ZoomIncrease";
            resources.ApplyResources(this.menuItem_Context_ZoomIncrease, "menuItem_Context_ZoomIncrease");
            this.menuItem_Context_ZoomIncrease.Click += new System.EventHandler(this.menuItem_Context_ZoomIncrease_Click);

            // 
            // menuItem_Context_ZoomDecrease
            // 
            this.menuItem_Context_ZoomDecrease.Name = "menuItem_Context_ZoomDecrease";
            resources.ApplyResources(this.menuItem_Context_ZoomDecrease, "menuItem_Context_ZoomDecrease");
            this.menuItem_Context_ZoomDecrease.Click += new System.EventHandler(this.menuItem_Context_ZoomDecrease_Click);

            // 
            // menuItem_Context_ZoomOriginal
            // 
            this.menuItem_Context_ZoomOriginal.Name = "menuItem_Context_ZoomOriginal";
            resources.ApplyResources(this.menuItem_Context_ZoomOriginal, "menuItem_Context_ZoomOriginal");
            this.menuItem_Context_ZoomOriginal.Click += new System.EventHandler(this.menuItem_Context_ZoomOriginal_Click);

            // 
            // panelCurtain
            // 
            resources.ApplyResources(this.panelCurtain, "panelCurtain");
            this.panelCurtain.Name = "panelCurtain";

            // 
            // antiphishingLinkView
            // 
            resources.ApplyResources(this.antiphishingLinkView, "antiphishingLinkView");
            this.antiphishingLinkView.DefaultWidth = 50;
            this.antiphishingLinkView.Name = "antiphishingLinkView";
            this.antiphishingLinkView.TabStop = false;

            // 
            // header
            // 
            resources.ApplyResources(this.header, "header");
            this.header.Name = "header";
            this.header.ReadOnly = false;
            this.header.ShowInAutomationControlView = false;
            this.header.TabStop = false;

            // 
            // menuAddress
            // 
            this.menuAddress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Address_SendMail,
            this.menuItem_Address_Separator1,
            this.menuItem_Address_Separator2,
            this.menuItem_Address_AddContact,
            this.menuItem_Address_AddAllContacts,
            this.menuItem_Address_CopyName,
            this.menuItem_Address_CopyAddress,
            this.menuItem_Address_CopyAllAddresses,
            this.menuItem_Address_Separator3,
            this.menuItem_Address_CommunicationHistory,
            this.menuItem_Address_AttachmentHistory,
            this.menuItem_Address_Separator4,
            this.menuItem_Address_CreateFilterFrom,
            this.menuItem_Address_Copy,
            this.menuItem_Address_SelectAll});
            this.menuAddress.Name = "addressMenuStrip";
            resources.ApplyResources(this.menuAddress, "menuAddress");
            this.menuAddress.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenu_Closed);

            // 
            // menuItem_Address_SendMail
            // 
            this.menuItem_Address_SendMail.Name = "menuItem_Address_SendMail";
            resources.ApplyResources(this.menuItem_Address_SendMail, "menuItem_Address_SendMail");
            this.menuItem_Address_SendMail.Click += new System.EventHandler(this.menuItem_Address_SendMail_Click);

            // 
            // menuItem_Address_Separator1
            // 
            this.menuItem_Address_Separator1.Name = "menuItem_Address_Separator1";
            resources.ApplyResources(this.menuItem_Address_Separator1, "menuItem_Address_Separator1");

            // 
            // menuItem_Address_Separator2
            // 
            this.menuItem_Address_Separator2.Name = "menuItem_Address_Separator2";
            resources.ApplyResources(this.menuItem_Address_Separator2, "menuItem_Address_Separator2");

            // 
            // menuItem_Address_AddContact
            // 
            this.menuItem_Address_AddContact.Name = "menuItem_Address_AddContact";
            resources.ApplyResources(this.menuItem_Address_AddContact, "menuItem_Address_AddContact");
            this.menuItem_Address_AddContact.Click += new System.EventHandler(this.menuItem_Address_AddContact_Click);

            // 
            // menuItem_Address_AddAllContacts
            // 
            this.menuItem_Address_AddAllContacts.Name = "menuItem_Address_AddAllContacts";
            resources.ApplyResources(this.menuItem_Address_AddAllContacts, "menuItem_Address_AddAllContacts");
            this.menuItem_Address_AddAllContacts.Click += new System.EventHandler(this.menuItem_Address_AddAllContacts_Click);

            // 
            // menuItem_Address_CopyAddress
            // 
            this.menuItem_Address_CopyAddress.Name = "menuItem_Address_CopyAddress";
            resources.ApplyResources(this.menuItem_Address_CopyAddress, "menuItem_Address_CopyAddress");
            this.menuItem_Address_CopyAddress.Click += new System.EventHandler(this.menuItem_Address_CopyAddress_Click);

            // 
            // menuItem_Address_CopyAllAddresses
            // 
            this.menuItem_Address_CopyAllAddresses.Name = "menuItem_Address_CopyAllAddresses";
            resources.ApplyResources(this.menuItem_Address_CopyAllAddresses, "menuItem_Address_CopyAllAddresses");
            this.menuItem_Address_CopyAllAddresses.Click += new System.EventHandler(this.menuItem_Address_CopyAllAddresses_Click);

            // 
            // menuItem_Address_Separator3
            // 
            this.menuItem_Address_Separator3.Name = "menuItem_Address_Separator3";
            resources.ApplyResources(this.menuItem_Address_Separator3, "menuItem_Address_Separator3");

            // 
            // menuItem_Address_CommunicationHistory
            // 
            this.menuItem_Address_CommunicationHistory.Name = "menuItem_Address_CommunicationHistory";
            resources.ApplyResources(this.menuItem_Address_CommunicationHistory, "menuItem_Address_CommunicationHistory");
            this.menuItem_Address_CommunicationHistory.Click += new System.EventHandler(this.menuItem_Address_CommunicationHistory_Click);

            // 
            // menuItem_Address_AttachmentHistory
            // 
            this.menuItem_Address_AttachmentHistory.Name = "menuItem_Address_AttachmentHistory";
            resources.ApplyResources(this.menuItem_Address_AttachmentHistory, "menuItem_Address_AttachmentHistory");
            this.menuItem_Address_AttachmentHistory.Click += new System.EventHandler(this.menuItem_Address_AttachmentHistory_Click);

            // 
            // menuItem_Address_Separator4
            // 
            this.menuItem_Address_Separator4.Name = "menuItem_Address_Separator4";
            resources.ApplyResources(this.menuItem_Address_Separator4, "menuItem_Address_Separator4");

            // 
            // menuItem_Address_CreateFilterFrom
            // 
            this.menuItem_Address_CreateFilterFrom.Name = "menuItem_Address_CreateFilterFrom";
            resources.ApplyResources(this.menuItem_Address_CreateFilterFrom, "menuItem_Address_CreateFilterFrom");
            this.menuItem_Address_CreateFilterFrom.Click += new System.EventHandler(this.menuItem_Address_CreateFilterFrom_Click);

            // 
            // menuItem_Address_Copy
            // 
            this.menuItem_Address_Copy.Name = "menuItem_Address_Copy";
            resources.ApplyResources(this.menuItem_Address_Copy, "menuItem_Address_Copy");
            this.menuItem_Address_Copy.Click += new System.EventHandler(this.menuItem_Address_Copy_Click);

            // 
            // menuItem_Address_SelectAll
            // 
            this.menuItem_Address_SelectAll.Name = "menuItem_Address_SelectAll";
            resources.ApplyResources(this.menuItem_Address_SelectAll, "menuItem_Address_SelectAll");
            this.menuItem_Address_SelectAll.Click += new System.EventHandler(this.menuItem_Address_SelectAll_Click);

            // 
            // menuAttachment
            // 
            this.menuAttachment.Name = "menuAttachment";
            resources.ApplyResources(this.menuAttachment, "menuAttachment");
            this.menuAttachment.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenu_Closed);

            // 
            // menuActions
            // 
            this.menuActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_OpenDraft,
            this.separator_Actions_OpenDraft,
            this.menuItem_Actions_Reply,
            this.menuItem_Actions_ReplyAll,
            this.menuItem_Actions_Forward,
            this.menuItem_Actions_Forward_Resend,
            this.menuItem_Actions_Separator1,
            this.menuItem_Actions_CollapseAll,
            this.menuItem_Actions_ExpandAll,
            this.menuItem_Actions_Separator7,
            this.menuItem_Actions_Flag,
            this.menuItem_Actions_MarkAsRead,
            this.menuItem_Actions_MarkAsUnread,
            this.menuItem_Actions_Tag,
            this.menuItem_Actions_Classification,
            this.menuItem_Actions_Snooze,
            this.menuItem_Actions_SendLater,
            this.menuItem_Actions_WatchForReply,
            this.menuItem_Actions_Separator2,
            this.menuItem_Actions_SaveAs,
            this.menuItem_Actions_SaveAttachments,
            this.menuItem_Actions_Delete,
            this.menuItem_Actions_Separator3,
            this.menuItem_Actions_CopyToFolder,
            this.menuItem_Actions_MoveToFolder,
            this.menuItem_Actions_MoveToJunk,
            this.menuItem_Actions_MoveToArchive,
            this.menuItem_Actions_Separator4,
            this.menuItem_Actions_Print,
            this.menuItem_Actions_Separator5,
            this.menuItem_Actions_CreateMeetingFromMessage,
            this.menuItem_Actions_CreateTaskFromMessage,
            this.menuItem_Actions_CreateRuleFromMessage,
            this.menuItem_Actions_EditNote,
            this.menuItem_Actions_Translate,
            this.menuItem_Actions_Separator6,
            this.menuItem_Actions_Format,
            this.menuItem_Actions_SeparatorFormat,
            this.menuItem_Actions_Properties,
            this.menuItem_Actions_ViewMailHeader,
            this.menuItem_Actions_ViewMailSource});
            this.menuActions.Name = "menuActions";
            resources.ApplyResources(this.menuActions, "menuActions");
            this.menuActions.Opening += new System.ComponentModel.CancelEventHandler(this.menuActions_Opening);

            // 
            // menuItem_Actions_Reply
            // 
            this.menuItem_Actions_Reply.Name = "menuItem_Actions_Reply";
            resources.ApplyResources(this.menuItem_Actions_Reply, "menuItem_Actions_Reply");
            this.menuItem_Actions_Reply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_Reply_ReplyWithAI,
            this.menuItem_Actions_Reply_ReplyWithQuickText});
            this.menuItem_Actions_Reply.Click += new System.EventHandler(this.menuItem_Actions_Reply_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI
            // 
            this.menuItem_Actions_Reply_ReplyWithAI.Name = "menuItem_Actions_Reply_ReplyWithAI";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI, "menuItem_Actions_Reply_ReplyWithAI");
            this.menuItem_Actions_Reply_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_Reply_ReplyWithAI_Reply,
            this.menuItem_Actions_Reply_ReplyWithAI_ThankYou,
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested,
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore,
            this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse});
            this.menuItem_Actions_Reply_ReplyWithAI.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);
            this.menuItem_Actions_Reply_ReplyWithAI.Tag = ReplyWithAI.Reply;

            // 
            // menuItem_Actions_Reply_ReplyWithAI_Reply
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_Reply.Name = "menuItem_Actions_Reply_ReplyWithAI_Reply";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_Reply, "menuItem_Actions_Reply_ReplyWithAI_Reply");
            this.menuItem_Actions_Reply_ReplyWithAI_Reply.Tag = ReplyWithAI.Reply;
            this.menuItem_Actions_Reply_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_ThankYou
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_ThankYou.Name = "menuItem_Actions_Reply_ReplyWithAI_ThankYou";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_ThankYou, "menuItem_Actions_Reply_ReplyWithAI_ThankYou");
            this.menuItem_Actions_Reply_ReplyWithAI_ThankYou.Tag = ReplyWithAI.ThankYou;
            this.menuItem_Actions_Reply_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_TellMeMore
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore.Name = "menuItem_Actions_Reply_ReplyWithAI_TellMeMore";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore, "menuItem_Actions_Reply_ReplyWithAI_TellMeMore");
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested, this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure });
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested, "menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested");
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure, "menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure");
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure.Tag = ReplyWithAI.NotSure;
            this.menuItem_Actions_Reply_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_NotInterested
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested.Name = "menuItem_Actions_Reply_ReplyWithAI_NotInterested";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_NotInterested, "menuItem_Actions_Reply_ReplyWithAI_NotInterested");
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime, this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never });
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime");
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Tag = ReplyWithAI.MaybeNextTime;
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never.Name = "menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never, "menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never");
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Actions_Reply_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse
            // 
            this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse");
            this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse.Tag = ReplyWithAI.Resolve;
            this.menuItem_Actions_Reply_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_Actions_Reply_ReplyWithAI_Click);

            // 
            // menuItem_Actions_Reply_ReplyWithQuickText
            // 
            this.menuItem_Actions_Reply_ReplyWithQuickText.Name = "menuItem_Actions_Reply_ReplyWithQuickText";
            resources.ApplyResources(this.menuItem_Actions_Reply_ReplyWithQuickText, "menuItem_Actions_Reply_ReplyWithQuickText");
            this.menuItem_Actions_Reply_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("-")});
            this.menuItem_Actions_Reply_ReplyWithQuickText.DropDownOpening += this.ReplyWithQuickTextsActionsOpening;

            // 
            // menuItem_Actions_ReplyAll
            // 
            this.menuItem_Actions_ReplyAll.Name = "menuItem_Actions_ReplyAll";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll, "menuItem_Actions_ReplyAll");
            this.menuItem_Actions_ReplyAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_ReplyAll_ReplyWithAI,
            this.menuItem_Actions_ReplyAll_ReplyWithQuickText});
            this.menuItem_Actions_ReplyAll.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI.Name = "menuItem_Actions_ReplyAll_ReplyWithAI";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI, "menuItem_Actions_ReplyAll_ReplyWithAI");
            this.menuItem_Actions_ReplyAll_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply,
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou,
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested,
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore,
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse});
            this.menuItem_Actions_ReplyAll_ReplyWithAI.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);
            this.menuItem_Actions_ReplyAll_ReplyWithAI.Tag = ReplyWithAI.Reply;

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_Reply
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_Reply";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply, "menuItem_Actions_ReplyAll_ReplyWithAI_Reply");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply.Tag = ReplyWithAI.Reply;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou, "menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou.Tag = ReplyWithAI.ThankYou;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore, "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested, this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure });
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested, "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested.Tag = ReplyWithAI.TellMeMore;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure, "menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Tag = ReplyWithAI.NotSure;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested, "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime, this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never });
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Tag = ReplyWithAI.MaybeNextTime;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never, "menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never.Tag = ReplyWithAI.NotInterested;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse");
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Tag = ReplyWithAI.Resolve;
            this.menuItem_Actions_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_ReplyWithAI_Click);

            // 
            // menuItem_Actions_ReplyAll_ReplyWithQuickText
            // 
            this.menuItem_Actions_ReplyAll_ReplyWithQuickText.Name = "menuItem_Actions_ReplyAll_ReplyWithQuickText";
            resources.ApplyResources(this.menuItem_Actions_ReplyAll_ReplyWithQuickText, "menuItem_Actions_ReplyAll_ReplyWithQuickText");
            this.menuItem_Actions_ReplyAll_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("-")});
            this.menuItem_Actions_ReplyAll_ReplyWithQuickText.DropDownOpening += this.ReplyAllWithQuickTextsActionsOpening;

            // 
            // menuItem_Actions_Forward
            // 
            this.menuItem_Actions_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_Forward_Forward,
            this.menuItem_Actions_Forward_ForwardAsAttachment,
            this.menuItem_Actions_Forward_ForwardAsOriginal});
            this.menuItem_Actions_Forward.Name = "menuItem_Actions_Forward";
            resources.ApplyResources(this.menuItem_Actions_Forward, "menuItem_Actions_Forward");
            this.menuItem_Actions_Forward.Click += new System.EventHandler(this.menuItem_Actions_Forward_Click);

            // 
            // menuItem_Actions_Forward_Forward
            // 
            this.menuItem_Actions_Forward_Forward.Name = "menuItem_Actions_Forward_Forward";
            resources.ApplyResources(this.menuItem_Actions_Forward_Forward, "menuItem_Actions_Forward_Forward");
            this.menuItem_Actions_Forward_Forward.Click += new System.EventHandler(this.menuItem_Actions_Forward_Click);

            // 
            // menuItem_Actions_Forward_ForwardAsAttachment
            // 
            this.menuItem_Actions_Forward_ForwardAsAttachment.Name = "menuItem_Actions_Forward_ForwardAsAttachment";
            resources.ApplyResources(this.menuItem_Actions_Forward_ForwardAsAttachment, "menuItem_Actions_Forward_ForwardAsAttachment");
            this.menuItem_Actions_Forward_ForwardAsAttachment.Click += new System.EventHandler(this.menuItem_Actions_ForwardAsAttachment_Click);

            // 
            // menuItem_Actions_Forward_ForwardAsOriginal
            // 
            this.menuItem_Actions_Forward_ForwardAsOriginal.Name = "menuItem_Actions_Forward_ForwardAsOriginal";
            resources.ApplyResources(this.menuItem_Actions_Forward_ForwardAsOriginal, "menuItem_Actions_Forward_ForwardAsOriginal");
            this.menuItem_Actions_Forward_ForwardAsOriginal.Click += new System.EventHandler(this.menuItem_Actions_ForwardAsOriginal_Click);

            // 
            // menuItem_Actions_Forward_Resend
            // 
            this.menuItem_Actions_Forward_Resend.Name = "menuItem_Actions_Forward_Resend";
            resources.ApplyResources(this.menuItem_Actions_Forward_Resend, "menuItem_Actions_Forward_Resend");
            this.menuItem_Actions_Forward_Resend.Click += new System.EventHandler(this.menuItem_Actions_Resend_Click);

            // 
            // menuItem_Actions_Separator1
            // 
            this.menuItem_Actions_Separator1.Name = "menuItem_Actions_Separator1";
            resources.ApplyResources(this.menuItem_Actions_Separator1, "menuItem_Actions_Separator1");

            // 
            // menuItem_Actions_CollapseAll
            // 
            this.menuItem_Actions_CollapseAll.Name = "menuItem_Actions_CollapseAll";
            resources.ApplyResources(this.menuItem_Actions_CollapseAll, "menuItem_Actions_CollapseAll");
            this.menuItem_Actions_CollapseAll.Click += new System.EventHandler(this.menuItem_Actions_CollapseAll_Click);

            // 
            // menuItem_Actions_ExpandAll
            // 
            this.menuItem_Actions_ExpandAll.Name = "menuItem_Actions_ExpandAll";
            resources.ApplyResources(this.menuItem_Actions_ExpandAll, "menuItem_Actions_ExpandAll");
            this.menuItem_Actions_ExpandAll.Click += new System.EventHandler(this.menuItem_Actions_ExpandAll_Click);

            // 
            // menuItem_Actions_Separator7
            // 
            this.menuItem_Actions_Separator7.Name = "menuItem_Actions_Separator7";
            resources.ApplyResources(this.menuItem_Actions_Separator7, "menuItem_Actions_Separator7");

            // 
            // menuItem_Actions_Flag
            // 
            this.menuItem_Actions_Flag.Name = "menuItem_Actions_Flag";
            resources.ApplyResources(this.menuItem_Actions_Flag, "menuItem_Actions_Flag");
            this.menuItem_Actions_Flag.Click += new System.EventHandler(this.menuItem_Actions_FollowUp_Click);

            // 
            // menuItem_Actions_MarkAsRead
            // 
            this.menuItem_Actions_MarkAsRead.Name = "menuItem_Actions_MarkAsRead";
            resources.ApplyResources(this.menuItem_Actions_MarkAsRead, "menuItem_Actions_MarkAsRead");
            this.menuItem_Actions_MarkAsRead.Click += new System.EventHandler(this.menuItem_Actions_MarkAsRead_Click);

            // 
            // menuItem_Actions_MarkAsUnread
            // 
            this.menuItem_Actions_MarkAsUnread.Name = "menuItem_Actions_MarkAsUnread";
            resources.ApplyResources(this.menuItem_Actions_MarkAsUnread, "menuItem_Actions_MarkAsUnread");
            this.menuItem_Actions_MarkAsUnread.Click += new System.EventHandler(this.menuItem_Actions_MarkAsUnread_Click);

            // 
            // menuItem_Actions_Tag
            // 
            this.menuItem_Actions_Tag.Name = "menuItem_Actions_Tag";
            this.menuItem_Actions_Tag.ParentItemType = global::MailClient.Storage.Application.ItemType.Email;
            this.menuItem_Actions_Tag.ShowCategoryTreeOnFirstUse = true;
            resources.ApplyResources(this.menuItem_Actions_Tag, "menuItem_Actions_Tag");
            this.menuItem_Actions_Tag.UseActiveItems = false;

            // 
            // menuItem_Actions_Classification
            // 
            this.menuItem_Actions_Classification.Name = "menuItem_Actions_Classification";
            resources.ApplyResources(this.menuItem_Actions_Classification, "menuItem_Actions_Classification");
            this.menuItem_Actions_Classification.DropDownOpening += this.menuItem_Context_Classification_DropDownOpening;
            this.menuItem_Actions_Classification.DropDownItemClicked += this.menuItem_Context_Classification_DropDownItemClicked;

            // 
            // menuItem_Actions_Snooze
            // 
            this.menuItem_Actions_Snooze.Name = "menuItem_Actions_Snooze";
            resources.ApplyResources(this.menuItem_Actions_Snooze, "menuItem_Actions_Snooze");
            this.menuItem_Actions_Snooze.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_Snooze_LaterToday,
            this.menuItem_Actions_Snooze_Tomorrow,
            this.menuItem_Actions_Snooze_LaterThisWeek,
            this.menuItem_Actions_Snooze_ThisWeekend,
            this.menuItem_Actions_Snooze_NextWeek,
            this.menuItem_Actions_Snooze_Separator1,
            this.menuItem_Actions_Snooze_PickDateAndTime,
            this.menuItem_Actions_Snooze_Separator2,
            this.menuItem_Actions_Snooze_Unsnooze});
            this.menuItem_Actions_Snooze.DropDownOpening += this.menuItem_Actions_Snooze_DropDownOpening;

            // 
            // menuItem_Actions_Snooze_LaterToday
            // 
            this.menuItem_Actions_Snooze_LaterToday.Name = "menuItem_Actions_Snooze_LaterToday";
            resources.ApplyResources(this.menuItem_Actions_Snooze_LaterToday, "menuItem_Actions_Snooze_LaterToday");
            this.menuItem_Actions_Snooze_LaterToday.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_Snooze_Tomorrow
            // 
            this.menuItem_Actions_Snooze_Tomorrow.Name = "menuItem_Actions_Snooze_Tomorrow";
            resources.ApplyResources(this.menuItem_Actions_Snooze_Tomorrow, "menuItem_Actions_Snooze_Tomorrow");
            this.menuItem_Actions_Snooze_Tomorrow.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_Snooze_LaterThisWeek
            // 
            this.menuItem_Actions_Snooze_LaterThisWeek.Name = "menuItem_Actions_Snooze_LaterThisWeek";
            resources.ApplyResources(this.menuItem_Actions_Snooze_LaterThisWeek, "menuItem_Actions_Snooze_LaterThisWeek");
            this.menuItem_Actions_Snooze_LaterThisWeek.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_Snooze_ThisWeekend
            // 
            this.menuItem_Actions_Snooze_ThisWeekend.Name = "menuItem_Actions_Snooze_ThisWeekend";
            resources.ApplyResources(this.menuItem_Actions_Snooze_ThisWeekend, "menuItem_Actions_Snooze_ThisWeekend");
            this.menuItem_Actions_Snooze_ThisWeekend.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_Snooze_NextWeek
            // 
            this.menuItem_Actions_Snooze_NextWeek.Name = "menuItem_Actions_Snooze_NextWeek";
            resources.ApplyResources(this.menuItem_Actions_Snooze_NextWeek, "menuItem_Actions_Snooze_NextWeek");
            this.menuItem_Actions_Snooze_NextWeek.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_Snooze_Separator1
            // 
            this.menuItem_Actions_Snooze_Separator1.Name = "menuItem_Actions_Snooze_Separator1";
            resources.ApplyResources(this.menuItem_Actions_Snooze_Separator1, "menuItem_Actions_Snooze_Separator1");

            // 
            // menuItem_Actions_Snooze_PickDateAndTime
            // 
            this.menuItem_Actions_Snooze_PickDateAndTime.Name = "menuItem_Actions_Snooze_PickDateAndTime";
            resources.ApplyResources(this.menuItem_Actions_Snooze_PickDateAndTime, "menuItem_Actions_Snooze_PickDateAndTime");
            this.menuItem_Actions_Snooze_PickDateAndTime.Click += this.menuItem_Context_Snooze_PickDateAndTime_Click;

            // 
            // menuItem_Actions_Snooze_Separator2
            // 
            this.menuItem_Actions_Snooze_Separator2.Name = "menuItem_Actions_Snooze_Separator2";
            resources.ApplyResources(this.menuItem_Actions_Snooze_Separator2, "menuItem_Actions_Snooze_Separator2");

            // 
            // menuItem_Actions_Snooze_Unsnooze
            // 
            this.menuItem_Actions_Snooze_Unsnooze.Name = "menuItem_Actions_Snooze_Unsnooze";
            resources.ApplyResources(this.menuItem_Actions_Snooze_Unsnooze, "menuItem_Actions_Snooze_Unsnooze");
            this.menuItem_Actions_Snooze_Unsnooze.Click += this.menuItem_Context_Snooze_Option_Click;

            // 
            // menuItem_Actions_SendLater
            // 
            this.menuItem_Actions_SendLater.Name = "menuItem_Actions_SendLater";
            resources.ApplyResources(this.menuItem_Actions_SendLater, "menuItem_Actions_SendLater");
            this.menuItem_Actions_SendLater.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_SendLater_SendNow,
            this.menuItem_Actions_SendLater_ChangeDateTime});

            // 
            // menuItem_Actions_SendLater_SendNow
            // 
            this.menuItem_Actions_SendLater_SendNow.Name = "menuItem_Actions_SendLater_SendNow";
            resources.ApplyResources(this.menuItem_Actions_SendLater_SendNow, "menuItem_Actions_SendLater_SendNow");
            this.menuItem_Actions_SendLater_SendNow.Click += this.menuItem_Context_SendLater_SendNow_Click;

            // 
            // menuItem_Actions_SendLater_ChangeDateTime
            // 
            this.menuItem_Actions_SendLater_ChangeDateTime.Name = "menuItem_Actions_SendLater_ChangeDateTime";
            resources.ApplyResources(this.menuItem_Actions_SendLater_ChangeDateTime, "menuItem_Actions_SendLater_ChangeDateTime");
            this.menuItem_Actions_SendLater_ChangeDateTime.Click += this.menuItem_Context_SendLater_ChangeDateTime_Click;

            // 
            // menuItem_Actions_WatchForReply
            // 
            this.menuItem_Actions_WatchForReply.Name = "menuItem_Actions_WatchForReply";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply, "menuItem_Actions_WatchForReply");
            this.menuItem_Actions_WatchForReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_WatchForReply_NotifyWhenReplied,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied,
            this.menuItem_Actions_WatchForReply_Separator1,
            this.menuItem_Actions_WatchForReply_StopWatching});
            this.menuItem_Actions_WatchForReply.DropDownOpening += this.menuItem_Actions_WatchForReply_DropDownOpening;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenReplied
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenReplied.Name = "menuItem_Actions_WatchForReply_NotifyWhenReplied";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenReplied, "menuItem_Actions_WatchForReply_NotifyWhenReplied");
            this.menuItem_Actions_WatchForReply_NotifyWhenReplied.Click += this.menuItem_Actions_WatchForReply_Click;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification,
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification});
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied.DropDownOpening += this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_DropDownOpening;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneHalfHourAfterSend;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneHourAfterSend;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.ThreeHoursAfterSend;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.LaterToday;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.Tomorrow;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneDayAfterSend;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek";
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.OneWeekAfterSend;
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting");

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting
            // 
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting";

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NoNotification;

            // 
            // menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification
            // 
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification.Name = "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification, "menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification");
            this.menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification.Click += this.menuItem_Context_WatchForNotRepliedSetTime;

            // 
            // menuItem_Actions_WatchForReply_Separator1
            // 
            this.menuItem_Actions_WatchForReply_Separator1.Name = "menuItem_Actions_WatchForReply_Separator1";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_Separator1, "menuItem_Actions_WatchForReply_Separator1");

            // 
            // menuItem_Actions_WatchForReply_StopWatching
            // 
            this.menuItem_Actions_WatchForReply_StopWatching.Name = "menuItem_Actions_WatchForReply_StopWatching";
            resources.ApplyResources(this.menuItem_Actions_WatchForReply_StopWatching, "menuItem_Actions_WatchForReply_StopWatching");
            this.menuItem_Actions_WatchForReply_StopWatching.Click += this.menuItem_Context_WatchForReply_StopWatching_Click;

            // 
            // menuItem_Actions_Separator2
            // 
            this.menuItem_Actions_Separator2.Name = "menuItem_Actions_Separator2";
            resources.ApplyResources(this.menuItem_Actions_Separator2, "menuItem_Actions_Separator2");

            // 
            // menuItem_Actions_SaveAs
            // 
            this.menuItem_Actions_SaveAs.Name = "menuItem_Actions_SaveAs";
            resources.ApplyResources(this.menuItem_Actions_SaveAs, "menuItem_Actions_SaveAs");
            this.menuItem_Actions_SaveAs.Click += new System.EventHandler(this.menuItem_Actions_SaveAs_Click);

            // 
            // menuItem_Actions_SaveAttachments
            // 
            this.menuItem_Actions_SaveAttachments.Name = "menuItem_Actions_SaveAttachments";
            resources.ApplyResources(this.menuItem_Actions_SaveAttachments, "menuItem_Actions_SaveAttachments");
            this.menuItem_Actions_SaveAttachments.Click += new System.EventHandler(this.menuItem_Actions_SaveAttachments_Click);

            // 
            // menuItem_Actions_Delete
            // 
            this.menuItem_Actions_Delete.Name = "menuItem_Actions_Delete";
            resources.ApplyResources(this.menuItem_Actions_Delete, "menuItem_Actions_Delete");
            this.menuItem_Actions_Delete.Click += new System.EventHandler(this.menuItem_Actions_Delete_Click);

            // 
            // menuItem_Actions_Separator3
            // 
            this.menuItem_Actions_Separator3.Name = "menuItem_Actions_Separator3";
            resources.ApplyResources(this.menuItem_Actions_Separator3, "menuItem_Actions_Separator3");

            // 
            // menuItem_Actions_MoveToFolder
            // 
            this.menuItem_Actions_MoveToFolder.Name = "menuItem_Actions_MoveToFolder";
            resources.ApplyResources(this.menuItem_Actions_MoveToFolder, "menuItem_Actions_MoveToFolder");
            this.menuItem_Actions_MoveToFolder.Click += new System.EventHandler(this.menuItem_Actions_MoveToFolder_Click);

            // 
            // menuItem_Actions_MoveToJunk
            // 
            this.menuItem_Actions_MoveToJunk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Actions_MoveToJunk_MoveToJunk,
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail,
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain});
            this.menuItem_Actions_MoveToJunk.Name = "menuItem_Actions_MoveToJunk";
            resources.ApplyResources(this.menuItem_Actions_MoveToJunk, "menuItem_Actions_MoveToJunk");
            this.menuItem_Actions_MoveToJunk.Click += new System.EventHandler(this.menuItem_Actions_MoveToJunk_Click);

            // 
            // menuItem_Actions_MoveToJunk_MoveToJunk
            // 
            this.menuItem_Actions_MoveToJunk_MoveToJunk.Name = "menuItem_Actions_MoveToJunk_MoveToJunk";
            resources.ApplyResources(this.menuItem_Actions_MoveToJunk_MoveToJunk, "menuItem_Actions_MoveToJunk_MoveToJunk");
            this.menuItem_Actions_MoveToJunk_MoveToJunk.Click += new System.EventHandler(this.menuItem_Actions_MoveToJunk_MoveToJunk_Click);

            // 
            // menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail
            // 
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail.Name = "menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail";
            resources.ApplyResources(this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail, "menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail");
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail.Click += new System.EventHandler(this.menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail_Click);

            // 
            // menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain
            // 
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain.Name = "menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain";
            resources.ApplyResources(this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain, "menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain");
            this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain.Click += new System.EventHandler(this.menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain_Click);

            // 
            // menuItem_Actions_MoveToArchive
            // 
            this.menuItem_Actions_MoveToArchive.Name = "menuItem_Actions_MoveToArchive";
            resources.ApplyResources(this.menuItem_Actions_MoveToArchive, "menuItem_Actions_MoveToArchive");
            this.menuItem_Actions_MoveToArchive.Click += new System.EventHandler(this.menuItem_Actions_MoveToArchive_Click);

            // 
            // menuItem_Actions_CopyToFolder
            // 
            this.menuItem_Actions_CopyToFolder.Name = "menuItem_Actions_CopyToFolder";
            resources.ApplyResources(this.menuItem_Actions_CopyToFolder, "menuItem_Actions_CopyToFolder");
            this.menuItem_Actions_CopyToFolder.Click += new System.EventHandler(this.menuItem_Actions_CopyToFolder_Click);

            // 
            // menuItem_Actions_Separator4
            // 
            this.menuItem_Actions_Separator4.Name = "menuItem_Actions_Separator4";
            resources.ApplyResources(this.menuItem_Actions_Separator4, "menuItem_Actions_Separator4");

            // 
            // menuItem_Actions_Print
            // 
            this.menuItem_Actions_Print.Name = "menuItem_Actions_Print";
            resources.ApplyResources(this.menuItem_Actions_Print, "menuItem_Actions_Print");
            this.menuItem_Actions_Print.Click += new System.EventHandler(this.menuItem_Actions_Print_Click);

            // 
            // menuItem_Actions_Separator5
            // 
            this.menuItem_Actions_Separator5.Name = "menuItem_Actions_Separator5";
            resources.ApplyResources(this.menuItem_Actions_Separator5, "menuItem_Actions_Separator5");

            // 
            // menuItem_Actions_CreateMeetingFromMessage
            // 
            this.menuItem_Actions_CreateMeetingFromMessage.Name = "menuItem_Actions_CreateMeetingFromMessage";
            resources.ApplyResources(this.menuItem_Actions_CreateMeetingFromMessage, "menuItem_Actions_CreateMeetingFromMessage");
            this.menuItem_Actions_CreateMeetingFromMessage.Click += new System.EventHandler(this.menuItem_Actions_CreateMeetingFromMessage_Click);

            // 
            // menuItem_Actions_CreateTaskFromMessage
            // 
            this.menuItem_Actions_CreateTaskFromMessage.Name = "menuItem_Actions_CreateTaskFromMessage";
            resources.ApplyResources(this.menuItem_Actions_CreateTaskFromMessage, "menuItem_Actions_CreateTaskFromMessage");
            this.menuItem_Actions_CreateTaskFromMessage.Click += new System.EventHandler(this.menuItem_Actions_CreateTaskFromMessage_Click);

            // 
            // menuItem_Actions_CreateRuleFromMessage
            // 
            this.menuItem_Actions_CreateRuleFromMessage.Account = null;
            this.menuItem_Actions_CreateRuleFromMessage.Mail = null;
            this.menuItem_Actions_CreateRuleFromMessage.Name = "menuItem_Actions_CreateRuleFromMessage";
            this.menuItem_Actions_CreateRuleFromMessage.ParentForm = null;
            resources.ApplyResources(this.menuItem_Actions_CreateRuleFromMessage, "menuItem_Actions_CreateRuleFromMessage");

            // 
            // menuItem_Actions_EditNote
            // 
            this.menuItem_Actions_EditNote.Name = "menuItem_Actions_EditNote";
            resources.ApplyResources(this.menuItem_Actions_EditNote, "menuItem_Actions_EditNote");
            this.menuItem_Actions_EditNote.Click += new System.EventHandler(this.menuItem_Actions_EditNote_Click);

            // 
            // menuItem_Actions_Translate
            // 
            this.menuItem_Actions_Translate.Name = "menuItem_Actions_Translate";
            resources.ApplyResources(this.menuItem_Actions_Translate, "menuItem_Actions_Translate");
            this.menuItem_Actions_Translate.Click += new System.EventHandler(this.menuItem_Actions_Translate_Click);

            // 
            // menuItem_Actions_Separator6
            // 
            this.menuItem_Actions_Separator6.Name = "menuItem_Actions_Separator6";
            resources.ApplyResources(this.menuItem_Actions_Separator6, "menuItem_Actions_Separator6");

            // 
            // menuItem_Actions_Format
            // 
            this.menuItem_Actions_Format.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Actions_Format_Html, this.menuItem_Actions_Format_PlainText });
            this.menuItem_Actions_Format.Name = "menuItem_Actions_Format";
            resources.ApplyResources(this.menuItem_Actions_Format, "menuItem_Actions_Format");

            // 
            // menuItem_Actions_Format_Html
            // 
            this.menuItem_Actions_Format_Html.Name = "menuItem_Actions_Format_Html";
            resources.ApplyResources(this.menuItem_Actions_Format_Html, "menuItem_Actions_Format_Html");

            // 
            // menuItem_Actions_Format_PlainText
            // 
            this.menuItem_Actions_Format_PlainText.Name = "menuItem_Actions_Format_PlainText";
            resources.ApplyResources(this.menuItem_Actions_Format_PlainText, "menuItem_Actions_Format_PlainText");

            // 
            // menuItem_Actions_SeparatorFormat
            // 
            this.menuItem_Actions_SeparatorFormat.Name = "menuItem_Actions_SeparatorFormat";
            resources.ApplyResources(this.menuItem_Actions_SeparatorFormat, "menuItem_Actions_SeparatorFormat");

            // 
            // menuItem_Actions_Properties
            // 
            this.menuItem_Actions_Properties.Name = "menuItem_Actions_Properties";
            resources.ApplyResources(this.menuItem_Actions_Properties, "menuItem_Actions_Properties");
            this.menuItem_Actions_Properties.Click += new System.EventHandler(this.menuItem_Actions_Properties_Click);

            // 
            // menuItem_Actions_ViewMailHeader
            // 
            this.menuItem_Actions_ViewMailHeader.Name = "menuItem_Actions_ViewMailHeader";
            resources.ApplyResources(this.menuItem_Actions_ViewMailHeader, "menuItem_Actions_ViewMailHeader");
            this.menuItem_Actions_ViewMailHeader.Click += new System.EventHandler(this.menuItem_Actions_ViewMailHeader_Click);

            // 
            // menuItem_Actions_ViewMailSource
            // 
            this.menuItem_Actions_ViewMailSource.Name = "menuItem_Actions_ViewMailSource";
            resources.ApplyResources(this.menuItem_Actions_ViewMailSource, "menuItem_Actions_ViewMailSource");
            this.menuItem_Actions_ViewMailSource.Click += new System.EventHandler(this.menuItem_Actions_ViewMailSource_Click);

            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.UseThemedBackColor = false;

            // 
            // tableLayout_Header
            // 
            resources.ApplyResources(this.tableLayout_Header, "tableLayout_Header");
            this.tableLayout_Header.Controls.Add(this.header, 0, 0);
            this.tableLayout_Header.Name = "tableLayout_Header";

            // 
            // menuItem_Address_CopyName
            // 
            this.menuItem_Address_CopyName.Name = "menuItem_Address_CopyName";
            resources.ApplyResources(this.menuItem_Address_CopyName, "menuItem_Address_CopyName");
            this.menuItem_Address_CopyName.Click += new System.EventHandler(this.menuItem_Address_CopyName_Click);

            // 
            // menuImip
            // 
            resources.ApplyResources(this.menuImip, "menuImip");
            this.menuImip.Items.AddRange(new ToolStripItem[] { this.menuImip_Reply, this.menuImip_ReplyWithComment, this.menuImip_DoNotSendReply });
            this.menuImip.Name = "menuImip";

            // 
            // menuImip_Reply
            // 
            this.menuImip_Reply.Name = "menuImip_Reply";
            resources.ApplyResources(this.menuImip_Reply, "menuImip_Reply");
            this.menuImip_Reply.Click += this.menuImip_Reply_Click;

            // 
            // menuImip_DoNotSendReply
            // 
            this.menuImip_DoNotSendReply.Name = "menuImip_DoNotSendReply";
            resources.ApplyResources(this.menuImip_DoNotSendReply, "menuImip_DoNotSendReply");
            this.menuImip_DoNotSendReply.Click += this.menuImip_DoNotSendReply_Click;

            // 
            // menuImip_ReplyWithComment
            // 
            this.menuImip_ReplyWithComment.Name = "menuImip_ReplyWithComment";
            resources.ApplyResources(this.menuImip_ReplyWithComment, "menuImip_ReplyWithComment");
            this.menuImip_ReplyWithComment.Click += this.menuImip_ReplyWithComment_Click;

            // 
            // separator_Actions_OpenDraft
            // 
            this.separator_Actions_OpenDraft.Name = "separator_Actions_OpenDraft";
            resources.ApplyResources(this.separator_Actions_OpenDraft, "separator_Actions_OpenDraft");

            // 
            // menuItem_Actions_OpenDraft
            // 
            this.menuItem_Actions_OpenDraft.Name = "menuItem_Actions_OpenDraft";
            resources.ApplyResources(this.menuItem_Actions_OpenDraft, "menuItem_Actions_OpenDraft");
            this.menuItem_Actions_OpenDraft.Click += new System.EventHandler(this.menuItem_Actions_OpenDraft_Click);

            // 
            // ControlMessageDetail
            // 
            this.Controls.Add(this.panelCurtain);
            this.Controls.Add(this.antiphishingLinkView);
            this.Controls.Add(this.tableLayout_Header);
            this.Controls.Add(this.progressBar);
            this.Name = "ControlMessageDetail";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.controlMessageDetail_Resize);
            this.menuContext.ResumeLayout(false);
            this.menuAddress.ResumeLayout(false);
            this.menuActions.ResumeLayout(false);
            this.menuImip.ResumeLayout(false);
            this.tableLayout_Header.ResumeLayout(false);
            this.tableLayout_Header.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

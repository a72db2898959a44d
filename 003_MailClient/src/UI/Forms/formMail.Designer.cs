namespace MailClient.UI.Forms;

partial class formMail
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Forms.formMail));
        this.controlMessageDetail1 = new MailClient.UI.Controls.ControlMessageDetail.ControlMailDetail();
        this.realPosition1 = new MailClient.RestoreState.RealPosition(this.components);
        this.toolStripButton_Menu = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu();
        this.menuItem_Main_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_File_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_File_SaveAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_File_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_File_Close = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Edit = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Edit_Find = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_View = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_View_Previous = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_View_PreviousUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_View_Next = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_View_NextUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Forward1 = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_ForwardAsAttachment = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_ForwardAsOriginal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Resend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator1 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_Flag = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
        this.menuItem_Actions_Classification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator2 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_MarkAsRead = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_MarkAsUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_ToggleRead = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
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
        this.menuItem_Actions_Separator3 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_MoveToArchive = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_MoveToInbox = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator4 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_QuickMove = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_QuickCopy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_QuickTag = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_RemoveAllTags = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator5 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_Meeting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Task = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Rule = new MailClient.UI.Rules.RuleFromMessageToolStripItem();
        this.menuItem_Actions_EditNote = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator6 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_Format = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Format_HTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Format_PlainText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Actions_Separator7 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Actions_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_Help = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_Help_Content = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Main_Help_About = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.toolStrip_Main = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
        this.contextMenu_Customize = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
        this.menuItem_Customize_Customize = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_Reply = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.menuItem_Reply_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Reply_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_ReplyAll_ReplyWithQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_ReplyAll = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Forward = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.menuItem_Forward_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Forward_ForwardAsAttachment = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Forward_ForwardAsOriginal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Forward_Resend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_Mark = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.menuItem_Mark_FollowUp = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_MarkAsRead = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_MarkAsUnread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Separator1 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Mark_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Junk_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_MoveToInbox = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Inbox_MoveToInbox = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_MoveToArchive = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Mark_Separator2 = new System.Windows.Forms.ToolStripSeparator();
        this.stripButton_MoveToArchive = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Snooze = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
        this.menuItem_Snooze_LaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_Tomorrow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_LaterThisWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_ThisWeekend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_NextWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_Separator = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Snooze_PickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Snooze_SeparatorUnsnooze = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_Snooze_Unsnooze = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_WatchForReply = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
        this.menuItem_WatchForReply_NotifyWhenReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_WatchForReply_Separator1 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItem_WatchForReply_StopWatching = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_Delete = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Previous = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Next = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Tag = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonCategory();
        this.stripButton_ForwardAsAttachment = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_ForwardAsOriginal = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Resend = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_FollowUp = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_MarkAsRead = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_MarkAsUnread = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_MoveToJunk = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.menuItem_Junk_MoveToJunk = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Junk_MoveToJunkAndBlacklistEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Junk_MoveToJunkAndBlacklistDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_MoveToInbox = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.menuItem_Inbox_MoveToInbox = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
        this.stripButton_CreateTaskFromMessage = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_CreateEventFromMessage = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_CopyToFolder = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_MoveToFolder = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_Print = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.stripButton_EditNote = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
        this.controlToolStrip_Caption = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
        this.toolStripItemsLoader_Mail = new ToolStripItemsLoader(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.realPosition1)).BeginInit();
        this.toolStrip_Main.SuspendLayout();
        this.contextMenu_Customize.SuspendLayout();
        this.controlToolStrip_Caption.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // controlMessageDetail1
        // 
        this.controlMessageDetail1.AutoMarkAsRead = true;
        resources.ApplyResources(this.controlMessageDetail1, "controlMessageDetail1");
        this.controlMessageDetail1.IsSeparateWindow = true;
        this.controlMessageDetail1.Name = "controlMessageDetail1";
        this.controlMessageDetail1.ShowInAutomationControlView = false;
        this.controlMessageDetail1.ZoomChanged += new System.EventHandler<System.EventArgs>(this.controlMessageDetail1_ZoomChanged);
        // 
        // realPosition1
        // 
        this.realPosition1.Parent = this;
        this.realPosition1.SettingsPath = "formMail";
        // 
        // toolStripButton_Menu
        // 
        this.toolStripButton_Menu.DropDownArrowVisible = false;
        this.toolStripButton_Menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Main_File,
        this.menuItem_Edit,
        this.menuItem_Main_View,
        this.menuItem_Actions,
        this.menuItem_Main_Help});
        resources.ApplyResources(this.toolStripButton_Menu, "toolStripButton_Menu");
        this.toolStripButton_Menu.Name = "toolStripButton_Menu";
        this.toolStripButton_Menu.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageOnly;
        // 
        // menuItem_Main_File
        // 
        this.menuItem_Main_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Main_File_SaveAs,
        this.menuItem_Main_File_SaveAttachments,
        this.menuItem_Main_File_Print,
        this.menuItem_Main_File_Close});
        this.menuItem_Main_File.Name = "menuItem_Main_File";
        resources.ApplyResources(this.menuItem_Main_File, "menuItem_Main_File");
        this.menuItem_Main_File.DropDownOpening += new System.EventHandler(this.MenuItem_Main_File_DropDownOpening);
        // 
        // menuItem_Main_File_SaveAs
        // 
        this.menuItem_Main_File_SaveAs.Name = "menuItem_Main_File_SaveAs";
        resources.ApplyResources(this.menuItem_Main_File_SaveAs, "menuItem_Main_File_SaveAs");
        this.menuItem_Main_File_SaveAs.Click += new System.EventHandler(this.menuItem_Main_File_SaveAs_Click);
        // 
        // menuItem_Main_File_SaveAttachments
        // 
        this.menuItem_Main_File_SaveAttachments.Name = "menuItem_Main_File_SaveAttachments";
        resources.ApplyResources(this.menuItem_Main_File_SaveAttachments, "menuItem_Main_File_SaveAttachments");
        this.menuItem_Main_File_SaveAttachments.Click += new System.EventHandler(this.menuItem_Main_File_SaveAttachments_Click);
        // 
        // menuItem_Main_File_Print
        // 
        this.menuItem_Main_File_Print.Name = "menuItem_Main_File_Print";
        resources.ApplyResources(this.menuItem_Main_File_Print, "menuItem_Main_File_Print");
        this.menuItem_Main_File_Print.Click += new System.EventHandler(this.menuItem_Main_File_Print_Click);
        // 
        // menuItem_Main_File_Close
        // 
        this.menuItem_Main_File_Close.Name = "menuItem_Main_File_Close";
        resources.ApplyResources(this.menuItem_Main_File_Close, "menuItem_Main_File_Close");
        this.menuItem_Main_File_Close.Click += new System.EventHandler(this.menuItem_Main_File_Close_Click);
        // 
        // menuItem_Edit
        // 
        this.menuItem_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Edit_Find});
        this.menuItem_Edit.Name = "menuItem_Edit";
        this.menuItem_Edit.Tag = "mail,event,task,contact";
        resources.ApplyResources(this.menuItem_Edit, "menuItem_Edit");
        // 
        // menuItem_Edit_Find
        // 
        this.menuItem_Edit_Find.Name = "menuItem_Edit_Find";
        resources.ApplyResources(this.menuItem_Edit_Find, "menuItem_Edit_Find");
        this.menuItem_Edit_Find.Click += new System.EventHandler(this.menuItem_Edit_Find_Click);
        // 
        // menuItem_Main_View
        // 
        this.menuItem_Main_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_View_Previous,
        this.menuItem_View_PreviousUnread,
        this.menuItem_View_Next,
        this.menuItem_View_NextUnread});
        this.menuItem_Main_View.Name = "menuItem_Main_View";
        resources.ApplyResources(this.menuItem_Main_View, "menuItem_Main_View");
        // 
        // menuItem_View_Previous
        // 
        this.menuItem_View_Previous.Name = "menuItem_View_Previous";
        resources.ApplyResources(this.menuItem_View_Previous, "menuItem_View_Previous");
        this.menuItem_View_Previous.Click += new System.EventHandler(this.menuItem_View_Previous_Click);
        // 
        // menuItem_View_PreviousUnread
        // 
        this.menuItem_View_PreviousUnread.Name = "menuItem_View_PreviousUnread";
        resources.ApplyResources(this.menuItem_View_PreviousUnread, "menuItem_View_PreviousUnread");
        this.menuItem_View_PreviousUnread.Click += new System.EventHandler(this.menuItem_View_PreviousUnread_Click);
        // 
        // menuItem_View_Next
        // 
        this.menuItem_View_Next.Name = "menuItem_View_Next";
        resources.ApplyResources(this.menuItem_View_Next, "menuItem_View_Next");
        this.menuItem_View_Next.Click += new System.EventHandler(this.menuItem_View_Next_Click);
        // 
        // menuItem_View_NextUnread
        // 
        this.menuItem_View_NextUnread.Name = "menuItem_View_NextUnread";
        resources.ApplyResources(this.menuItem_View_NextUnread, "menuItem_View_NextUnread");
        this.menuItem_View_NextUnread.Click += new System.EventHandler(this.menuItem_View_NextUnread_Click);
        // 
        // menuItem_Actions
        // 
        this.menuItem_Actions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Actions_Reply,
        this.menuItem_Actions_ReplyAll,
        this.menuItem_Actions_Forward,
        this.menuItem_Actions_Resend,
        this.menuItem_Actions_Separator1,
        this.menuItem_Actions_Flag,
        this.menuItem_Actions_Tag,
        this.menuItem_Actions_Classification,
        this.menuItem_Actions_Separator2,
        this.menuItem_Actions_MarkAsRead,
        this.menuItem_Actions_MarkAsUnread,
        this.menuItem_Actions_ToggleRead,
        this.menuItem_Actions_Snooze,
        this.menuItem_Context_WatchForReply,
        this.menuItem_Actions_Separator3,
        this.menuItem_Actions_MoveToArchive,
        this.menuItem_Actions_MoveToJunk,
        this.menuItem_Actions_MoveToInbox,
        this.menuItem_Actions_Separator4,
        this.menuItem_Actions_CopyToFolder,
        this.menuItem_Actions_MoveToFolder,
        this.menuItem_Actions_QuickMove,
        this.menuItem_Actions_QuickCopy,
        this.menuItem_Actions_QuickTag,
        this.menuItem_Actions_RemoveAllTags,
        this.menuItem_Actions_Separator5,
        this.menuItem_Actions_Meeting,
        this.menuItem_Actions_Task,
        this.menuItem_Actions_Rule,
        this.menuItem_Actions_EditNote,
        this.menuItem_Actions_Separator6,
        this.menuItem_Actions_Format,
        this.menuItem_Actions_Separator7,
        this.menuItem_Actions_Delete});
        this.menuItem_Actions.Name = "menuItem_Actions";
        resources.ApplyResources(this.menuItem_Actions, "menuItem_Actions");
        this.menuItem_Actions.DropDownOpening += new System.EventHandler(this.menuItem_Actions_DropDownOpening);
        // 
        // menuItem_Actions_Reply
        // 
        this.menuItem_Actions_Reply.Name = "menuItem_Actions_Reply";
        resources.ApplyResources(this.menuItem_Actions_Reply, "menuItem_Actions_Reply");
        this.menuItem_Actions_Reply.Click += new System.EventHandler(this.menuItem_Actions_Reply_Click);
        // 
        // menuItem_Actions_ReplyAll
        // 
        this.menuItem_Actions_ReplyAll.Name = "menuItem_Actions_ReplyAll";
        resources.ApplyResources(this.menuItem_Actions_ReplyAll, "menuItem_Actions_ReplyAll");
        this.menuItem_Actions_ReplyAll.Click += new System.EventHandler(this.menuItem_Actions_ReplyAll_Click);
        // 
        // menuItem_Actions_Forward
        // 
        this.menuItem_Actions_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Actions_Forward1,
        this.menuItem_Actions_ForwardAsAttachment,
        this.menuItem_Actions_ForwardAsOriginal});
        this.menuItem_Actions_Forward.Name = "menuItem_Actions_Forward";
        resources.ApplyResources(this.menuItem_Actions_Forward, "menuItem_Actions_Forward");
        // 
        // menuItem_Actions_Forward1
        // 
        this.menuItem_Actions_Forward1.Name = "menuItem_Actions_Forward1";
        resources.ApplyResources(this.menuItem_Actions_Forward1, "menuItem_Actions_Forward1");
        this.menuItem_Actions_Forward1.Click += new System.EventHandler(this.menuItem_Actions_Forward1_Click);
        // 
        // menuItem_Actions_ForwardAsAttachment
        // 
        this.menuItem_Actions_ForwardAsAttachment.Name = "menuItem_Actions_ForwardAsAttachment";
        resources.ApplyResources(this.menuItem_Actions_ForwardAsAttachment, "menuItem_Actions_ForwardAsAttachment");
        this.menuItem_Actions_ForwardAsAttachment.Click += new System.EventHandler(this.menuItem_Actions_ForwardAsAttachment_Click);
        // 
        // menuItem_Actions_ForwardAsOriginal
        // 
        this.menuItem_Actions_ForwardAsOriginal.Name = "menuItem_Actions_ForwardAsOriginal";
        resources.ApplyResources(this.menuItem_Actions_ForwardAsOriginal, "menuItem_Actions_ForwardAsOriginal");
        this.menuItem_Actions_ForwardAsOriginal.Click += new System.EventHandler(this.menuItem_Actions_ForwardAsOriginal_Click);
        // 
        // menuItem_Actions_Resend
        // 
        this.menuItem_Actions_Resend.Name = "menuItem_Actions_Resend";
        resources.ApplyResources(this.menuItem_Actions_Resend, "menuItem_Actions_Resend");
        this.menuItem_Actions_Resend.Click += new System.EventHandler(this.menuItem_Actions_Resend_Click);
        // 
        // menuItem_Actions_Separator1
        // 
        this.menuItem_Actions_Separator1.Name = "menuItem_Actions_Separator1";
        resources.ApplyResources(this.menuItem_Actions_Separator1, "menuItem_Actions_Separator1");
        // 
        // menuItem_Actions_Flag
        // 
        this.menuItem_Actions_Flag.Name = "menuItem_Actions_Flag";
        resources.ApplyResources(this.menuItem_Actions_Flag, "menuItem_Actions_Flag");
        this.menuItem_Actions_Flag.Click += new System.EventHandler(this.menuItem_Actions_FollowUp_Click);
        // 
        // menuItem_Actions_Tag
        // 
        this.menuItem_Actions_Tag.Name = "menuItem_Actions_Tag";
        this.menuItem_Actions_Tag.ParentItemType = MailClient.Storage.Application.ItemType.Mail;
        this.menuItem_Actions_Tag.ShowCategoryTreeOnFirstUse = true;
        resources.ApplyResources(this.menuItem_Actions_Tag, "menuItem_Actions_Tag");
        this.menuItem_Actions_Tag.UseActiveItems = false;
        this.menuItem_Actions_Tag.DropDownClosed += new System.EventHandler(this.menuItem_Actions_Categorize_DropDownClosed);
        // 
        // menuItem_Actions_Classification
        // 
        this.menuItem_Actions_Tag.Name = "menuItem_Actions_Classification";
        resources.ApplyResources(this.menuItem_Actions_Classification, "menuItem_Actions_Classification");
        this.menuItem_Actions_Classification.DropDownOpening += new System.EventHandler(this.menuItem_Actions_Classification_DropDownOpening);
        this.menuItem_Actions_Classification.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuItem_Action_Classification_DropDownItemClicked);
        // 
        // menuItem_Actions_Separator2
        // 
        this.menuItem_Actions_Separator2.Name = "menuItem_Actions_Separator2";
        resources.ApplyResources(this.menuItem_Actions_Separator2, "menuItem_Actions_Separator2");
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
        // menuItem_Actions_ToggleRead
        // 
        this.menuItem_Actions_ToggleRead.Name = "menuItem_Actions_ToggleRead";
        resources.ApplyResources(this.menuItem_Actions_ToggleRead, "menuItem_Actions_ToggleRead");
        this.menuItem_Actions_ToggleRead.Tag = "mail";
        this.menuItem_Actions_ToggleRead.Click += new System.EventHandler(this.menuItem_Actions_ToggleRead_Click);
        // 
        // menuItem_Actions_Snooze
        // 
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
        this.menuItem_Actions_Snooze.Name = "menuItem_Actions_Snooze";
        resources.ApplyResources(this.menuItem_Actions_Snooze, "menuItem_Actions_Snooze");
        this.menuItem_Actions_Snooze.DropDownOpening += new System.EventHandler(this.menuItem_Actions_Snooze_DropDownOpening);
        this.menuItem_Actions_Snooze.Click += new System.EventHandler(this.menuItem_Snooze_Click);
        // 
        // menuItem_Actions_Snooze_LaterToday
        // 
        this.menuItem_Actions_Snooze_LaterToday.Name = "menuItem_Actions_Snooze_LaterToday";
        this.menuItem_Actions_Snooze_LaterToday.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Actions_Snooze_Tomorrow
        // 
        this.menuItem_Actions_Snooze_Tomorrow.Name = "menuItem_Actions_Snooze_Tomorrow";
        resources.ApplyResources(this.menuItem_Actions_Snooze_Tomorrow, "menuItem_Actions_Snooze_Tomorrow");
        this.menuItem_Actions_Snooze_Tomorrow.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Actions_Snooze_LaterThisWeek
        // 
        this.menuItem_Actions_Snooze_LaterThisWeek.Name = "menuItem_Actions_Snooze_LaterThisWeek";
        resources.ApplyResources(this.menuItem_Actions_Snooze_LaterThisWeek, "menuItem_Actions_Snooze_LaterThisWeek");
        this.menuItem_Actions_Snooze_LaterThisWeek.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Actions_Snooze_ThisWeekend
        // 
        this.menuItem_Actions_Snooze_ThisWeekend.Name = "menuItem_Actions_Snooze_ThisWeekend";
        resources.ApplyResources(this.menuItem_Actions_Snooze_ThisWeekend, "menuItem_Actions_Snooze_ThisWeekend");
        this.menuItem_Actions_Snooze_ThisWeekend.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Actions_Snooze_NextWeek
        // 
        this.menuItem_Actions_Snooze_NextWeek.Name = "menuItem_Actions_Snooze_NextWeek";
        resources.ApplyResources(this.menuItem_Actions_Snooze_NextWeek, "menuItem_Actions_Snooze_NextWeek");
        this.menuItem_Actions_Snooze_NextWeek.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Actions_Snooze_Separator1
        // 
        this.menuItem_Actions_Snooze_Separator1.Name = "menuItem_Actions_Snooze_Separator1";
        resources.ApplyResources(this.menuItem_Actions_Snooze_Separator1, "menuItem_Actions_Snooze_Separator1");
        // 
        // menuItem_Actions_Snooze_PickDateAndTime
        // 
        this.menuItem_Actions_Snooze_PickDateAndTime.Name = "menuItem_Actions_Snooze_PickDateAndTime";
        this.menuItem_Actions_Snooze_PickDateAndTime.Click += new System.EventHandler(this.menuItem_Snooze_PickDateAndTime_Click);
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
        this.menuItem_Actions_Snooze_Unsnooze.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Context_WatchForReply
        // 
        this.menuItem_Context_WatchForReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Context_WatchForReply_NotifyWhenReplied,
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied,
        this.menuItem_Context_WatchForReply_Separator1,
        this.menuItem_Context_WatchForReply_StopWatching});
        this.menuItem_Context_WatchForReply.Name = "menuItem_Context_WatchForReply";
        resources.ApplyResources(this.menuItem_Context_WatchForReply, "menuItem_Context_WatchForReply");
        this.menuItem_Context_WatchForReply.DropDownOpening += new System.EventHandler(this.menuItem_Context_WatchForReply_DropDownOpening);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenReplied
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenReplied.Name = "menuItem_Context_WatchForReply_NotifyWhenReplied";
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenReplied, "menuItem_Context_WatchForReply_NotifyWhenReplied");
        this.menuItem_Context_WatchForReply_NotifyWhenReplied.Click += new System.EventHandler(this.menuItem_Context_WatchForReply_Click);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied
        // 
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
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied";
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied, "menuItem_Context_WatchForReply_NotifyWhenNotReplied");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownOpening += new System.EventHandler(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In30Minutes;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In1Hour;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Hours;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.ThisDay;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.TomorrowThisTime;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Days;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek";
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.InAWeek;
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTi" +
        "me";
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTi" +
                "me");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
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
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.None;
        // 
        // menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification
        // 
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Name = "menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification";
        resources.ApplyResources(this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification, "menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification");
        this.menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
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
        this.menuItem_Context_WatchForReply_StopWatching.Click += new System.EventHandler(this.menuItem_Context_WatchForReply_StopWatching_Click);
        // 
        // menuItem_Actions_Separator3
        // 
        this.menuItem_Actions_Separator3.Name = "menuItem_Actions_Separator3";
        resources.ApplyResources(this.menuItem_Actions_Separator3, "menuItem_Actions_Separator3");
        // 
        // menuItem_Actions_MoveToArchive
        // 
        this.menuItem_Actions_MoveToArchive.Name = "menuItem_Actions_MoveToArchive";
        resources.ApplyResources(this.menuItem_Actions_MoveToArchive, "menuItem_Actions_MoveToArchive");
        this.menuItem_Actions_MoveToArchive.Click += new System.EventHandler(this.menuItem_Actions_MoveToArchive_Click);
        // 
        // menuItem_Actions_MoveToJunk
        // 
        this.menuItem_Actions_MoveToJunk.Name = "menuItem_Actions_MoveToJunk";
        resources.ApplyResources(this.menuItem_Actions_MoveToJunk, "menuItem_Actions_MoveToJunk");
        this.menuItem_Actions_MoveToJunk.Tag = "mail";
        this.menuItem_Actions_MoveToJunk.Click += new System.EventHandler(this.menuItem_Actions_MoveToSpam_Click);
        // 
        // menuItem_Actions_MoveToInbox
        // 
        this.menuItem_Actions_MoveToInbox.Name = "menuItem_Actions_MoveToInbox";
        resources.ApplyResources(this.menuItem_Actions_MoveToInbox, "menuItem_Actions_MoveToInbox");
        this.menuItem_Actions_MoveToInbox.Tag = "mail";
        this.menuItem_Actions_MoveToInbox.Click += new System.EventHandler(this.menuItem_Actions_MoveToInbox_Click);
        // 
        // menuItem_Actions_Separator4
        // 
        this.menuItem_Actions_Separator4.Name = "menuItem_Actions_Separator4";
        resources.ApplyResources(this.menuItem_Actions_Separator4, "menuItem_Actions_Separator4");
        // 
        // menuItem_Actions_MoveToFolder
        // 
        this.menuItem_Actions_MoveToFolder.Name = "menuItem_Actions_MoveToFolder";
        resources.ApplyResources(this.menuItem_Actions_MoveToFolder, "menuItem_Actions_MoveToFolder");
        this.menuItem_Actions_MoveToFolder.Click += new System.EventHandler(this.menuItem_Edit_MoveToFolder_Click);
        // 
        // menuItem_Actions_QuickMove
        // 
        this.menuItem_Actions_QuickMove.Name = "menuItem_Actions_QuickMove";
        resources.ApplyResources(this.menuItem_Actions_QuickMove, "menuItem_Actions_QuickMove");
        this.menuItem_Actions_QuickMove.Tag = "mail,event,task,contact,note";
        this.menuItem_Actions_QuickMove.Click += new System.EventHandler(this.menuItem_Actions_QuickMove_Click);
        // 
        // menuItem_Actions_QuickCopy
        // 
        this.menuItem_Actions_QuickCopy.Name = "menuItem_Actions_QuickCopy";
        resources.ApplyResources(this.menuItem_Actions_QuickCopy, "menuItem_Actions_QuickCopy");
        this.menuItem_Actions_QuickCopy.Tag = "mail,event,task,contact,note";
        this.menuItem_Actions_QuickCopy.Click += new System.EventHandler(this.menuItem_Actions_QuickCopy_Click);
        // 
        // menuItem_Actions_QuickTag
        // 
        this.menuItem_Actions_QuickTag.Name = "menuItem_Actions_QuickTag";
        resources.ApplyResources(this.menuItem_Actions_QuickTag, "menuItem_Actions_QuickTag");
        this.menuItem_Actions_QuickTag.Tag = "mail,event,task,contact,note";
        this.menuItem_Actions_QuickTag.Click += new System.EventHandler(this.menuItem_Actions_QuickTag_Click);
        // 
        // menuItem_Actions_RemoveAllTags
        // 
        this.menuItem_Actions_RemoveAllTags.Name = "menuItem_Actions_RemoveAllTags";
        resources.ApplyResources(this.menuItem_Actions_RemoveAllTags, "menuItem_Actions_RemoveAllTags");
        this.menuItem_Actions_RemoveAllTags.Tag = "mail,event,task,contact,note";
        this.menuItem_Actions_RemoveAllTags.Click += new System.EventHandler(this.menuItem_Actions_RemoveAllTags_Click);
        // 
        // menuItem_Actions_CopyToFolder
        // 
        this.menuItem_Actions_CopyToFolder.Name = "menuItem_Actions_CopyToFolder";
        resources.ApplyResources(this.menuItem_Actions_CopyToFolder, "menuItem_Actions_CopyToFolder");
        this.menuItem_Actions_CopyToFolder.Click += new System.EventHandler(this.menuItem_Edit_CopyToFolder_Click);
        // 
        // menuItem_Actions_Separator5
        // 
        this.menuItem_Actions_Separator5.Name = "menuItem_Actions_Separator5";
        resources.ApplyResources(this.menuItem_Actions_Separator5, "menuItem_Actions_Separator5");
        // 
        // menuItem_Actions_Meeting
        // 
        this.menuItem_Actions_Meeting.Name = "menuItem_Actions_Meeting";
        resources.ApplyResources(this.menuItem_Actions_Meeting, "menuItem_Actions_Meeting");
        this.menuItem_Actions_Meeting.Click += new System.EventHandler(this.menuItem_Actions_Meeting_Click);
        // 
        // menuItem_Actions_Task
        // 
        this.menuItem_Actions_Task.Name = "menuItem_Actions_Task";
        resources.ApplyResources(this.menuItem_Actions_Task, "menuItem_Actions_Task");
        this.menuItem_Actions_Task.Click += new System.EventHandler(this.menuItem_Actions_Task_Click);
        // 
        // menuItem_Actions_Rule
        // 
        this.menuItem_Actions_Rule.Account = null;
        this.menuItem_Actions_Rule.Mail = null;
        this.menuItem_Actions_Rule.Name = "menuItem_Actions_Rule";
        this.menuItem_Actions_Rule.ParentForm = null;
        resources.ApplyResources(this.menuItem_Actions_Rule, "menuItem_Actions_Rule");
        // 
        // menuItem_Actions_EditNote
        // 
        this.menuItem_Actions_EditNote.Name = "menuItem_Actions_EditNote";
        this.menuItem_Actions_EditNote.Click += new System.EventHandler(this.menuItem_Actions_EditNote_Click);
        // 
        // menuItem_Actions_Separator6
        // 
        this.menuItem_Actions_Separator6.Name = "menuItem_Actions_Separator6";
        resources.ApplyResources(this.menuItem_Actions_Separator6, "menuItem_Actions_Separator6");
        // 
        // menuItem_Actions_Format
        // 
        this.menuItem_Actions_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Format_HTML,
        this.menuItem_Format_PlainText});
        this.menuItem_Actions_Format.Name = "menuItem_Actions_Format";
        resources.ApplyResources(this.menuItem_Actions_Format, "menuItem_Actions_Format");
        this.menuItem_Actions_Format.DropDownOpening += new System.EventHandler(this.menuItem_Actions_Format_DropDownOpening);
        // 
        // menuItem_Format_HTML
        // 
        this.menuItem_Format_HTML.Name = "menuItem_Format_HTML";
        resources.ApplyResources(this.menuItem_Format_HTML, "menuItem_Format_HTML");
        this.menuItem_Format_HTML.Click += new System.EventHandler(this.menuItem_Format_HTML_Click);
        // 
        // menuItem_Format_PlainText
        // 
        this.menuItem_Format_PlainText.Name = "menuItem_Format_PlainText";
        resources.ApplyResources(this.menuItem_Format_PlainText, "menuItem_Format_PlainText");
        this.menuItem_Format_PlainText.Click += new System.EventHandler(this.menuItem_Format_PlainText_Click);
        // 
        // menuItem_Actions_Separator7
        // 
        this.menuItem_Actions_Separator7.Name = "menuItem_Actions_Separator7";
        resources.ApplyResources(this.menuItem_Actions_Separator7, "menuItem_Actions_Separator7");
        // 
        // menuItem_Actions_Delete
        // 
        this.menuItem_Actions_Delete.Name = "menuItem_Actions_Delete";
        resources.ApplyResources(this.menuItem_Actions_Delete, "menuItem_Actions_Delete");
        this.menuItem_Actions_Delete.Click += new System.EventHandler(this.menuItem_Edit_Delete_Click);
        // 
        // menuItem_Main_Help
        // 
        this.menuItem_Main_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Main_Help_Content,
        this.menuItem_Main_Help_About});
        this.menuItem_Main_Help.Name = "menuItem_Main_Help";
        resources.ApplyResources(this.menuItem_Main_Help, "menuItem_Main_Help");
        // 
        // menuItem_Main_Help_Content
        // 
        this.menuItem_Main_Help_Content.Name = "menuItem_Main_Help_Content";
        resources.ApplyResources(this.menuItem_Main_Help_Content, "menuItem_Main_Help_Content");
        this.menuItem_Main_Help_Content.Click += new System.EventHandler(this.menuItem_Main_Help_Content_Click);
        // 
        // menuItem_Main_Help_About
        // 
        this.menuItem_Main_Help_About.Name = "menuItem_Main_Help_About";
        resources.ApplyResources(this.menuItem_Main_Help_About, "menuItem_Main_Help_About");
        this.menuItem_Main_Help_About.Click += new System.EventHandler(this.menuItem_Main_Help_About_Click);
        // 
        // toolStrip_Main
        // 
        resources.ApplyResources(this.toolStrip_Main, "toolStrip_Main");
        this.toolStrip_Main.ContextMenuStrip = this.contextMenu_Customize;
        this.toolStrip_Main.Controls.Add(this.stripButton_Reply);
        this.toolStrip_Main.Controls.Add(this.stripButton_ReplyAll);
        this.toolStrip_Main.Controls.Add(this.stripButton_Forward);
        this.toolStrip_Main.Controls.Add(this.stripButton_Mark);
        this.toolStrip_Main.Controls.Add(this.stripButton_MoveToArchive);
        this.toolStrip_Main.Controls.Add(this.stripButton_Snooze);
        this.toolStrip_Main.Controls.Add(this.stripButton_WatchForReply);
        this.toolStrip_Main.Controls.Add(this.stripButton_Delete);
        this.toolStrip_Main.Controls.Add(this.stripButton_Previous);
        this.toolStrip_Main.Controls.Add(this.stripButton_Next);
        this.toolStrip_Main.Controls.Add(this.stripButton_Tag);
        this.toolStrip_Main.Controls.Add(this.stripButton_ForwardAsAttachment);
        this.toolStrip_Main.Controls.Add(this.stripButton_ForwardAsOriginal);
        this.toolStrip_Main.Controls.Add(this.stripButton_Resend);
        this.toolStrip_Main.Controls.Add(this.stripButton_FollowUp);
        this.toolStrip_Main.Controls.Add(this.stripButton_MarkAsRead);
        this.toolStrip_Main.Controls.Add(this.stripButton_MarkAsUnread);
        this.toolStrip_Main.Controls.Add(this.stripButton_MoveToJunk);
        this.toolStrip_Main.Controls.Add(this.stripButton_MoveToInbox);
        this.toolStrip_Main.Controls.Add(this.stripButton_CreateTaskFromMessage);
        this.toolStrip_Main.Controls.Add(this.stripButton_CreateEventFromMessage);
        this.toolStrip_Main.Controls.Add(this.stripButton_CopyToFolder);
        this.toolStrip_Main.Controls.Add(this.stripButton_MoveToFolder);
        this.toolStrip_Main.Controls.Add(this.stripButton_Print);
        this.toolStrip_Main.Controls.Add(this.stripButton_EditNote);
        this.toolStrip_Main.Items.Add(this.stripButton_Reply);
        this.toolStrip_Main.Items.Add(this.stripButton_ReplyAll);
        this.toolStrip_Main.Items.Add(this.stripButton_Forward);
        this.toolStrip_Main.Items.Add(this.stripButton_Mark);
        this.toolStrip_Main.Items.Add(this.stripButton_MoveToArchive);
        this.toolStrip_Main.Items.Add(this.stripButton_Snooze);
        this.toolStrip_Main.Items.Add(this.stripButton_WatchForReply);
        this.toolStrip_Main.Items.Add(this.stripButton_Delete);
        this.toolStrip_Main.Items.Add(this.stripButton_Previous);
        this.toolStrip_Main.Items.Add(this.stripButton_Next);
        this.toolStrip_Main.Items.Add(this.stripButton_Tag);
        this.toolStrip_Main.Items.Add(this.stripButton_ForwardAsAttachment);
        this.toolStrip_Main.Items.Add(this.stripButton_ForwardAsOriginal);
        this.toolStrip_Main.Items.Add(this.stripButton_Resend);
        this.toolStrip_Main.Items.Add(this.stripButton_FollowUp);
        this.toolStrip_Main.Items.Add(this.stripButton_MarkAsRead);
        this.toolStrip_Main.Items.Add(this.stripButton_MarkAsUnread);
        this.toolStrip_Main.Items.Add(this.stripButton_MoveToJunk);
        this.toolStrip_Main.Items.Add(this.stripButton_MoveToInbox);
        this.toolStrip_Main.Items.Add(this.stripButton_CreateTaskFromMessage);
        this.toolStrip_Main.Items.Add(this.stripButton_CreateEventFromMessage);
        this.toolStrip_Main.Items.Add(this.stripButton_CopyToFolder);
        this.toolStrip_Main.Items.Add(this.stripButton_MoveToFolder);
        this.toolStrip_Main.Items.Add(this.stripButton_Print);
        this.toolStrip_Main.Items.Add(this.stripButton_EditNote);
        this.toolStrip_Main.ItemsAlignment = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripAlignment.Center;
        this.toolStrip_Main.ItemsMargin = new System.Windows.Forms.Padding(3, 3, 3, 7);
        this.toolStrip_Main.ItemsPadding = new System.Windows.Forms.Padding(5, 5, 10, 5);
        this.toolStrip_Main.ItemsWithoutTextPadding = new System.Nullable<System.Windows.Forms.Padding>(new System.Windows.Forms.Padding(5));
        this.toolStrip_Main.ItemsWithoutTextMargin = new System.Nullable<System.Windows.Forms.Padding>(new System.Windows.Forms.Padding(8, 3, 8, 3));
        this.toolStrip_Main.Name = "toolStrip_Main";
        this.toolStrip_Main.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Main_Paint);
        // 
        // contextMenu_Customize
        // 
        this.contextMenu_Customize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Customize_Customize});
        this.contextMenu_Customize.Name = "contextMenu_Customize";
        resources.ApplyResources(this.contextMenu_Customize, "contextMenu_Customize");
        // 
        // menuItem_Customize_Customize
        // 
        this.menuItem_Customize_Customize.Name = "menuItem_Customize_Customize";
        resources.ApplyResources(this.menuItem_Customize_Customize, "menuItem_Customize_Customize");
        this.menuItem_Customize_Customize.Click += new System.EventHandler(this.toolStripMenuItem_Customize_Click);
        // 
        // stripButton_Reply
        // 
        this.stripButton_Reply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Reply_ReplyAll,
        this.menuItem_Reply_ReplyWithAI,
        this.menuItem_Reply_ReplyWithQuickText});
        resources.ApplyResources(this.stripButton_Reply, "stripButton_Reply");
        this.stripButton_Reply.Name = "stripButton_Reply";
        this.stripButton_Reply.Click += new System.EventHandler(this.stripButton_Reply_Click);
        // 
        // menuItem_Reply_ReplyAll
        // 
        this.menuItem_Reply_ReplyAll.Name = "menuItem_Reply_ReplyAll";
        resources.ApplyResources(this.menuItem_Reply_ReplyAll, "menuItem_Reply_ReplyAll");
        this.menuItem_Reply_ReplyAll.Click += new System.EventHandler(this.menuItem_Reply_ReplyAll_Click);
        // 
        // menuItem_Reply_ReplyWithAI
        // 
        this.menuItem_Reply_ReplyWithAI.Name = "menuItem_Reply_ReplyWithAI";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI, "menuItem_Reply_ReplyWithAI");
        this.menuItem_Reply_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Reply_ReplyWithAI_Reply,
        this.menuItem_Reply_ReplyWithAI_ThankYou,
        this.menuItem_Reply_ReplyWithAI_NotInterested,
        this.menuItem_Reply_ReplyWithAI_TellMeMore,
        this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse});
        this.menuItem_Reply_ReplyWithAI.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
        this.menuItem_Reply_ReplyWithAI.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_Reply
        // 
        this.menuItem_Reply_ReplyWithAI_Reply.Name = "menuItem_Reply_ReplyWithAI_Reply";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_Reply, "menuItem_Reply_ReplyWithAI_Reply");
        this.menuItem_Reply_ReplyWithAI_Reply.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
        this.menuItem_Reply_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_ThankYou
        // 
        this.menuItem_Reply_ReplyWithAI_ThankYou.Name = "menuItem_Reply_ReplyWithAI_ThankYou";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_ThankYou, "menuItem_Reply_ReplyWithAI_ThankYou");
        this.menuItem_Reply_ReplyWithAI_ThankYou.Tag = MailClient.Protocols.AI.ReplyWithAI.ThankYouWithClose;
        this.menuItem_Reply_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_TellMeMore
        // 
        this.menuItem_Reply_ReplyWithAI_TellMeMore.Name = "menuItem_Reply_ReplyWithAI_TellMeMore";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_TellMeMore, "menuItem_Reply_ReplyWithAI_TellMeMore");
        this.menuItem_Reply_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested,
        this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure});
        this.menuItem_Reply_ReplyWithAI_TellMeMore.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
        this.menuItem_Reply_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_TellMeMore_Interested
        // 
        this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_Reply_ReplyWithAI_TellMeMore_Interested";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested, "menuItem_Reply_ReplyWithAI_TellMeMore_Interested");
        this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
        this.menuItem_Reply_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_TellMeMore_NotSure
        // 
        this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_Reply_ReplyWithAI_TellMeMore_NotSure";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure, "menuItem_Reply_ReplyWithAI_TellMeMore_NotSure");
        this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMoreNotSure;
        this.menuItem_Reply_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_NotInterested
        // 
        this.menuItem_Reply_ReplyWithAI_NotInterested.Name = "menuItem_Reply_ReplyWithAI_NotInterested";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_NotInterested, "menuItem_Reply_ReplyWithAI_NotInterested");
        this.menuItem_Reply_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime,
        this.menuItem_Reply_ReplyWithAI_NotInterested_Never});
        this.menuItem_Reply_ReplyWithAI_NotInterested.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
        this.menuItem_Reply_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime
        // 
        this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime");
        this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterestedMaybeNextTime;
        this.menuItem_Reply_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_NotInterested_Never
        // 
        this.menuItem_Reply_ReplyWithAI_NotInterested_Never.Name = "menuItem_Reply_ReplyWithAI_NotInterested_Never";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_NotInterested_Never, "menuItem_Reply_ReplyWithAI_NotInterested_Never");
        this.menuItem_Reply_ReplyWithAI_NotInterested_Never.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
        this.menuItem_Reply_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse
        // 
        this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse");
        this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse.Tag = MailClient.Protocols.AI.ReplyWithAI.ResolveWithSomeoneElse;
        this.menuItem_Reply_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_Reply_ReplyWithAI_Click);
        // 
        // menuItem_Reply_ReplyWithQuickText
        // 
        this.menuItem_Reply_ReplyWithQuickText.Name = "menuItem_Reply_ReplyWithQuickText";
        resources.ApplyResources(this.menuItem_Reply_ReplyWithQuickText, "menuItem_Reply_ReplyWithQuickText");
        this.menuItem_Reply_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        new System.Windows.Forms.ToolStripMenuItem("-")});
        this.menuItem_Reply_ReplyWithQuickText.DropDownOpening += new System.EventHandler(this.ReplyWithQuickTextsOpening);
        // 
        // stripButton_ReplyAll
        // 
        resources.ApplyResources(this.stripButton_ReplyAll, "stripButton_ReplyAll");
        this.stripButton_ReplyAll.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_ReplyAll_ReplyWithAI,
        this.menuItem_ReplyAll_ReplyWithQuickText});
        this.stripButton_ReplyAll.Name = "stripButton_ReplyAll";
        this.stripButton_ReplyAll.Click += new System.EventHandler(this.stripButton_ReplyAll_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI
        // 
        this.menuItem_ReplyAll_ReplyWithAI.Name = "menuItem_ReplyAll_ReplyWithAI";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI, "menuItem_ReplyAll_ReplyWithAI");
        this.menuItem_ReplyAll_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_ReplyAll_ReplyWithAI_Reply,
        this.menuItem_ReplyAll_ReplyWithAI_ThankYou,
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested,
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore,
        this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse});
        this.menuItem_ReplyAll_ReplyWithAI.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
        this.menuItem_ReplyAll_ReplyWithAI.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_Reply
        // 
        this.menuItem_ReplyAll_ReplyWithAI_Reply.Name = "menuItem_ReplyAll_ReplyWithAI_Reply";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_Reply, "menuItem_ReplyAll_ReplyWithAI_Reply");
        this.menuItem_ReplyAll_ReplyWithAI_Reply.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
        this.menuItem_ReplyAll_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_ThankYou
        // 
        this.menuItem_ReplyAll_ReplyWithAI_ThankYou.Name = "menuItem_ReplyAll_ReplyWithAI_ThankYou";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_ThankYou, "menuItem_ReplyAll_ReplyWithAI_ThankYou");
        this.menuItem_ReplyAll_ReplyWithAI_ThankYou.Tag = MailClient.Protocols.AI.ReplyWithAI.ThankYouWithClose;
        this.menuItem_ReplyAll_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_TellMeMore
        // 
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore.Name = "menuItem_ReplyAll_ReplyWithAI_TellMeMore";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_TellMeMore, "menuItem_ReplyAll_ReplyWithAI_TellMeMore");
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested,
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure});
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested
        // 
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested, "menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested");
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure
        // 
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure, "menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure");
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMoreNotSure;
        this.menuItem_ReplyAll_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_NotInterested
        // 
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested.Name = "menuItem_ReplyAll_ReplyWithAI_NotInterested";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_NotInterested, "menuItem_ReplyAll_ReplyWithAI_NotInterested");
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime,
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never});
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime
        // 
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime");
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterestedMaybeNextTime;
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_NotInterested_Never
        // 
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never.Name = "menuItem_ReplyAll_ReplyWithAI_NotInterested_Never";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never, "menuItem_ReplyAll_ReplyWithAI_NotInterested_Never");
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
        this.menuItem_ReplyAll_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse
        // 
        this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse");
        this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Tag = MailClient.Protocols.AI.ReplyWithAI.ResolveWithSomeoneElse;
        this.menuItem_ReplyAll_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_ReplyAll_ReplyWithAI_Click);
        // 
        // menuItem_ReplyAll_ReplyWithQuickText
        // 
        this.menuItem_ReplyAll_ReplyWithQuickText.Name = "menuItem_ReplyAll_ReplyWithQuickText";
        resources.ApplyResources(this.menuItem_ReplyAll_ReplyWithQuickText, "menuItem_ReplyAll_ReplyWithQuickText");
        this.menuItem_ReplyAll_ReplyWithQuickText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        new System.Windows.Forms.ToolStripMenuItem("-")});
        this.menuItem_ReplyAll_ReplyWithQuickText.DropDownOpening += new System.EventHandler(this.ReplyAllWithQuickTextsOpening);
        // 
        // stripButton_Forward
        // 
        this.stripButton_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Forward_Forward,
        this.menuItem_Forward_ForwardAsAttachment,
        this.menuItem_Forward_ForwardAsOriginal,
        this.menuItem_Forward_Resend});
        resources.ApplyResources(this.stripButton_Forward, "stripButton_Forward");
        this.stripButton_Forward.Name = "stripButton_Forward";
        this.stripButton_Forward.Click += new System.EventHandler(this.stripButton_Forward_Click);
        // 
        // menuItem_Forward_Forward
        // 
        this.menuItem_Forward_Forward.Name = "menuItem_Forward_Forward";
        resources.ApplyResources(this.menuItem_Forward_Forward, "menuItem_Forward_Forward");
        this.menuItem_Forward_Forward.Click += new System.EventHandler(this.menuItem_Forward_Forward_Click);
        // 
        // menuItem_Forward_ForwardAsAttachment
        // 
        this.menuItem_Forward_ForwardAsAttachment.Name = "menuItem_Forward_ForwardAsAttachment";
        resources.ApplyResources(this.menuItem_Forward_ForwardAsAttachment, "menuItem_Forward_ForwardAsAttachment");
        this.menuItem_Forward_ForwardAsAttachment.Click += new System.EventHandler(this.menuItem_Forward_ForwardAsAttachment_Click);
        // 
        // menuItem_Forward_ForwardAsOriginal
        // 
        this.menuItem_Forward_ForwardAsOriginal.Name = "menuItem_Forward_ForwardAsOriginal";
        resources.ApplyResources(this.menuItem_Forward_ForwardAsOriginal, "menuItem_Forward_ForwardAsOriginal");
        this.menuItem_Forward_ForwardAsOriginal.Click += new System.EventHandler(this.menuItem_Forward_ForwardAsOriginal_Click);
        // 
        // menuItem_Forward_Resend
        // 
        this.menuItem_Forward_Resend.Name = "menuItem_Forward_Resend";
        resources.ApplyResources(this.menuItem_Forward_Resend, "menuItem_Forward_Resend");
        this.menuItem_Forward_Resend.Click += new System.EventHandler(this.menuItem_Forward_Resend_Click);
        // 
        // stripButton_Mark
        // 
        this.stripButton_Mark.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Mark_FollowUp,
        this.menuItem_Mark_MarkAsRead,
        this.menuItem_Mark_MarkAsUnread,
        this.menuItem_Mark_Separator1,
        this.menuItem_Mark_MoveToJunk,
        this.menuItem_Mark_MoveToInbox,
        this.menuItem_Mark_MoveToArchive,
        this.menuItem_Mark_Separator2});
        resources.ApplyResources(this.stripButton_Mark, "stripButton_Mark");
        this.stripButton_Mark.Name = "stripButton_Mark";
        this.stripButton_Mark.Click += new System.EventHandler(this.stripButton_Mark_Click);
        // 
        // menuItem_Mark_FollowUp
        // 
        this.menuItem_Mark_FollowUp.Name = "menuItem_Mark_FollowUp";
        resources.ApplyResources(this.menuItem_Mark_FollowUp, "menuItem_Mark_FollowUp");
        this.menuItem_Mark_FollowUp.Click += new System.EventHandler(this.menuItem_Mark_FollowUp_Click);
        // 
        // menuItem_Mark_MarkAsRead
        // 
        this.menuItem_Mark_MarkAsRead.Name = "menuItem_Mark_MarkAsRead";
        resources.ApplyResources(this.menuItem_Mark_MarkAsRead, "menuItem_Mark_MarkAsRead");
        this.menuItem_Mark_MarkAsRead.Click += new System.EventHandler(this.menuItem_Mark_MarkAsRead_Click);
        // 
        // menuItem_Mark_MarkAsUnread
        // 
        this.menuItem_Mark_MarkAsUnread.Name = "menuItem_Mark_MarkAsUnread";
        resources.ApplyResources(this.menuItem_Mark_MarkAsUnread, "menuItem_Mark_MarkAsUnread");
        this.menuItem_Mark_MarkAsUnread.Click += new System.EventHandler(this.menuItem_Mark_MarkAsUnread_Click);
        // 
        // menuItem_Mark_Separator1
        // 
        this.menuItem_Mark_Separator1.Name = "menuItem_Mark_Separator1";
        resources.ApplyResources(this.menuItem_Mark_Separator1, "menuItem_Mark_Separator1");
        // 
        // menuItem_Mark_MoveToJunk
        // 
        this.menuItem_Mark_MoveToJunk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Mark_Junk_MoveToJunk,
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail,
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain});
        this.menuItem_Mark_MoveToJunk.Name = "menuItem_Mark_MoveToJunk";
        this.menuItem_Mark_MoveToJunk.Tag = "";
        resources.ApplyResources(this.menuItem_Mark_MoveToJunk, "menuItem_Mark_MoveToJunk");
        this.menuItem_Mark_MoveToJunk.Click += new System.EventHandler(this.menuItem_Mark_MoveToJunk_Click);
        // 
        // menuItem_Mark_Junk_MoveToJunk
        // 
        this.menuItem_Mark_Junk_MoveToJunk.Name = "menuItem_Mark_Junk_MoveToJunk";
        resources.ApplyResources(this.menuItem_Mark_Junk_MoveToJunk, "menuItem_Mark_Junk_MoveToJunk");
        this.menuItem_Mark_Junk_MoveToJunk.Click += new System.EventHandler(this.menuItem_Mark_Junk_MoveToJunk_Click);
        // 
        // menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail
        // 
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail.Name = "menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail";
        resources.ApplyResources(this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail, "menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail");
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail.Click += new System.EventHandler(this.menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail_Click);
        // 
        // menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain
        // 
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain.Name = "menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain";
        resources.ApplyResources(this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain, "menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain");
        this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain.Click += new System.EventHandler(this.menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain_Click);
        // 
        // menuItem_Mark_MoveToInbox
        // 
        this.menuItem_Mark_MoveToInbox.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Mark_Inbox_MoveToInbox,
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail,
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain});
        this.menuItem_Mark_MoveToInbox.Name = "menuItem_Mark_MoveToInbox";
        this.menuItem_Mark_MoveToInbox.Tag = "";
        resources.ApplyResources(this.menuItem_Mark_MoveToInbox, "menuItem_Mark_MoveToInbox");
        this.menuItem_Mark_MoveToInbox.Click += new System.EventHandler(this.menuItem_Mark_MoveToInbox_Click);
        // 
        // menuItem_Mark_Inbox_MoveToInbox
        // 
        this.menuItem_Mark_Inbox_MoveToInbox.Name = "menuItem_Mark_Inbox_MoveToInbox";
        resources.ApplyResources(this.menuItem_Mark_Inbox_MoveToInbox, "menuItem_Mark_Inbox_MoveToInbox");
        this.menuItem_Mark_Inbox_MoveToInbox.Click += new System.EventHandler(this.menuItem_Mark_Inbox_MoveToInbox_Click);
        // 
        // menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail
        // 
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail.Name = "menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail";
        resources.ApplyResources(this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail, "menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail");
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail.Click += new System.EventHandler(this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click);
        // 
        // menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain
        // 
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain.Name = "menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain";
        resources.ApplyResources(this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain, "menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain");
        this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain.Click += new System.EventHandler(this.menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click);
        // 
        // menuItem_Mark_MoveToArchive
        // 
        this.menuItem_Mark_MoveToArchive.Name = "menuItem_Mark_MoveToArchive";
        resources.ApplyResources(this.menuItem_Mark_MoveToArchive, "menuItem_Mark_MoveToArchive");
        this.menuItem_Mark_MoveToArchive.Click += new System.EventHandler(this.menuItem_Mark_MoveToArchive_Click);
        // 
        // menuItem_Mark_Separator2
        // 
        this.menuItem_Mark_Separator2.Name = "menuItem_Mark_Separator2";
        resources.ApplyResources(this.menuItem_Mark_Separator2, "menuItem_Mark_Separator2");
        // 
        // stripButton_MoveToArchive
        // 
        this.stripButton_MoveToArchive.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_MoveToArchive, "stripButton_MoveToArchive");
        this.stripButton_MoveToArchive.Name = "stripButton_MoveToArchive";
        this.stripButton_MoveToArchive.Tag = "mail";
        this.stripButton_MoveToArchive.Click += new System.EventHandler(this.stripButton_MoveToArchive_Click);
        // 
        // stripButton_Snooze
        // 
        this.stripButton_Snooze.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Snooze_LaterToday,
        this.menuItem_Snooze_Tomorrow,
        this.menuItem_Snooze_LaterThisWeek,
        this.menuItem_Snooze_ThisWeekend,
        this.menuItem_Snooze_NextWeek,
        this.menuItem_Snooze_Separator,
        this.menuItem_Snooze_PickDateAndTime,
        this.menuItem_Snooze_SeparatorUnsnooze,
        this.menuItem_Snooze_Unsnooze});
        this.stripButton_Snooze.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_Snooze, "stripButton_Snooze");
        this.stripButton_Snooze.Name = "stripButton_Snooze";
        this.stripButton_Snooze.Tag = "mail";
        this.stripButton_Snooze.RefreshToolstripItemsAfterOpening = true;
        this.stripButton_Snooze.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.stripButton_Snooze_DropDownOpening);
        this.stripButton_Snooze.Click += new System.EventHandler(this.stripButton_Snooze_Click);
        // 
        // menuItem_Snooze_LaterToday
        // 
        this.menuItem_Snooze_LaterToday.Name = "menuItem_Snooze_LaterToday";
        this.menuItem_Snooze_LaterToday.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Snooze_Tomorrow
        // 
        this.menuItem_Snooze_Tomorrow.Name = "menuItem_Snooze_Tomorrow";
        this.menuItem_Snooze_Tomorrow.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Snooze_LaterThisWeek
        // 
        this.menuItem_Snooze_LaterThisWeek.Name = "menuItem_Snooze_LaterThisWeek";
        this.menuItem_Snooze_LaterThisWeek.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Snooze_ThisWeekend
        // 
        this.menuItem_Snooze_ThisWeekend.Name = "menuItem_Snooze_ThisWeekend";
        this.menuItem_Snooze_ThisWeekend.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Snooze_NextWeek
        // 
        this.menuItem_Snooze_NextWeek.Name = "menuItem_Snooze_NextWeek";
        this.menuItem_Snooze_NextWeek.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // menuItem_Snooze_Separator
        // 
        this.menuItem_Snooze_Separator.Name = "menuItem_Snooze_Separator";
        resources.ApplyResources(this.menuItem_Snooze_Separator, "menuItem_Snooze_Separator");
        // 
        // menuItem_Snooze_PickDateAndTime
        // 
        this.menuItem_Snooze_PickDateAndTime.Name = "menuItem_Snooze_PickDateAndTime";
        this.menuItem_Snooze_PickDateAndTime.Click += new System.EventHandler(this.menuItem_Snooze_PickDateAndTime_Click);
        // 
        // menuItem_Snooze_SeparatorUnsnooze
        // 
        this.menuItem_Snooze_SeparatorUnsnooze.Name = "menuItem_Snooze_SeparatorUnsnooze";
        resources.ApplyResources(this.menuItem_Snooze_SeparatorUnsnooze, "menuItem_Snooze_SeparatorUnsnooze");
        // 
        // menuItem_Snooze_Unsnooze
        // 
        this.menuItem_Snooze_Unsnooze.Name = "menuItem_Snooze_Unsnooze";
        resources.ApplyResources(this.menuItem_Snooze_Unsnooze, "menuItem_Snooze_Unsnooze");
        this.menuItem_Snooze_Unsnooze.Click += new System.EventHandler(this.menuItem_Snooze_Option_Click);
        // 
        // stripButton_WatchForReply
        // 
        this.stripButton_WatchForReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_WatchForReply_NotifyWhenReplied,
        this.menuItem_WatchForReply_NotifyWhenNotReplied,
        this.menuItem_WatchForReply_Separator1,
        this.menuItem_WatchForReply_StopWatching});
        this.stripButton_WatchForReply.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_WatchForReply, "stripButton_WatchForReply");
        this.stripButton_WatchForReply.Name = "stripButton_WatchForReply";
        this.stripButton_WatchForReply.Tag = "mail";
        this.stripButton_WatchForReply.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.stripButton_WatchForReply_DropDownOpening);
        this.stripButton_WatchForReply.Click += new System.EventHandler(this.stripButton_WatchForReply_Click);
        // 
        // menuItem_WatchForReply_NotifyWhenReplied
        // 
        this.menuItem_WatchForReply_NotifyWhenReplied.Name = "menuItem_WatchForReply_NotifyWhenReplied";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenReplied, "menuItem_WatchForReply_NotifyWhenReplied");
        this.menuItem_WatchForReply_NotifyWhenReplied.Click += new System.EventHandler(this.menuItem_Context_WatchForReply_Click);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification,
        this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification});
        this.menuItem_WatchForReply_NotifyWhenNotReplied.Name = "menuItem_WatchForReply_NotifyWhenNotReplied";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied, "menuItem_WatchForReply_NotifyWhenNotReplied");
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In30Minutes;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn30Minutes.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In1Hour;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn1Hour.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Hours;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Hours.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.ThisDay;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.TomorrowThisTime;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyTomorrow.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Days;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyIn3Days.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek";
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.InAWeek;
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyInAWeek.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime, "menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting, "menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting");
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting
        // 
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting, "menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting";
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification, "menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorNoNotification.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.None;
        // 
        // menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification
        // 
        this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification";
        resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification, "menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification");
        this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Click += new System.EventHandler(this.menuItem_Context_WatchForNotRepliedSetTime);
        // 
        // menuItem_WatchForReply_Separator1
        // 
        this.menuItem_WatchForReply_Separator1.Name = "menuItem_WatchForReply_Separator1";
        resources.ApplyResources(this.menuItem_WatchForReply_Separator1, "menuItem_WatchForReply_Separator1");
        // 
        // menuItem_WatchForReply_StopWatching
        // 
        this.menuItem_WatchForReply_StopWatching.Name = "menuItem_WatchForReply_StopWatching";
        resources.ApplyResources(this.menuItem_WatchForReply_StopWatching, "menuItem_WatchForReply_StopWatching");
        this.menuItem_WatchForReply_StopWatching.Click += new System.EventHandler(this.menuItem_Context_WatchForReply_StopWatching_Click);
        // 
        // stripButton_Delete
        // 
        resources.ApplyResources(this.stripButton_Delete, "stripButton_Delete");
        this.stripButton_Delete.Name = "stripButton_Delete";
        this.stripButton_Delete.Click += new System.EventHandler(this.stripButton_Delete_Click);
        // 
        // stripButton_Previous
        // 
        resources.ApplyResources(this.stripButton_Previous, "stripButton_Previous");
        this.stripButton_Previous.Name = "stripButton_Previous";
        this.stripButton_Previous.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageOnly;
        this.stripButton_Previous.Click += new System.EventHandler(this.stripButton_Previous_Click);
        // 
        // stripButton_Next
        // 
        resources.ApplyResources(this.stripButton_Next, "stripButton_Next");
        this.stripButton_Next.Name = "stripButton_Next";
        this.stripButton_Next.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageOnly;
        this.stripButton_Next.Click += new System.EventHandler(this.stripButton_Next_Click);
        // 
        // stripButton_Tag
        // 
        resources.ApplyResources(this.stripButton_Tag, "stripButton_Tag");
        this.stripButton_Tag.Name = "stripButton_Tag";
        this.stripButton_Tag.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_Tag.CategoriesChanged += new System.EventHandler<MailClient.UI.Categories.CategoryChangedEventArgs>(this.StripButton_Category_CategoriesChanged);
        // 
        // stripButton_ForwardAsAttachment
        // 
        this.stripButton_ForwardAsAttachment.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_ForwardAsAttachment, "stripButton_ForwardAsAttachment");
        this.stripButton_ForwardAsAttachment.Name = "stripButton_ForwardAsAttachment";
        this.stripButton_ForwardAsAttachment.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_ForwardAsAttachment.Tag = "mail";
        this.stripButton_ForwardAsAttachment.Click += new System.EventHandler(this.stripButton_ForwardAsAttachment_Click);
        // 
        // stripButton_ForwardAsOriginal
        // 
        this.stripButton_ForwardAsOriginal.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_ForwardAsOriginal, "stripButton_ForwardAsOriginal");
        this.stripButton_ForwardAsOriginal.Name = "stripButton_ForwardAsOriginal";
        this.stripButton_ForwardAsOriginal.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_ForwardAsOriginal.Tag = "mail";
        this.stripButton_ForwardAsOriginal.Click += new System.EventHandler(this.stripButton_ForwardAsOriginal_Click);
        // 
        // stripButton_Resend
        // 
        this.stripButton_Resend.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_Resend, "stripButton_Resend");
        this.stripButton_Resend.Name = "stripButton_Resend";
        this.stripButton_Resend.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_Resend.Tag = "mail";
        this.stripButton_Resend.Click += new System.EventHandler(this.stripButton_Resend_Click);
        // 
        // stripButton_FollowUp
        // 
        this.stripButton_FollowUp.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_FollowUp, "stripButton_FollowUp");
        this.stripButton_FollowUp.Name = "stripButton_FollowUp";
        this.stripButton_FollowUp.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_FollowUp.Tag = "mail";
        this.stripButton_FollowUp.Click += new System.EventHandler(this.stripButton_FollowUp_Click);
        // 
        // stripButton_MarkAsRead
        // 
        this.stripButton_MarkAsRead.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_MarkAsRead, "stripButton_MarkAsRead");
        this.stripButton_MarkAsRead.Name = "stripButton_MarkAsRead";
        this.stripButton_MarkAsRead.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_MarkAsRead.Tag = "mail";
        this.stripButton_MarkAsRead.Click += new System.EventHandler(this.stripButton_MarkAsRead_Click);
        // 
        // stripButton_MarkAsUnread
        // 
        this.stripButton_MarkAsUnread.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_MarkAsUnread, "stripButton_MarkAsUnread");
        this.stripButton_MarkAsUnread.Name = "stripButton_MarkAsUnread";
        this.stripButton_MarkAsUnread.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_MarkAsUnread.Tag = "mail";
        this.stripButton_MarkAsUnread.Click += new System.EventHandler(this.stripButton_MarkAsUnread_Click);
        // 
        // stripButton_MoveToJunk
        // 
        this.stripButton_MoveToJunk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Junk_MoveToJunk,
        this.menuItem_Junk_MoveToJunkAndBlacklistEmail,
        this.menuItem_Junk_MoveToJunkAndBlacklistDomain});
        this.stripButton_MoveToJunk.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_MoveToJunk, "stripButton_MoveToJunk");
        this.stripButton_MoveToJunk.Name = "stripButton_MoveToJunk";
        this.stripButton_MoveToJunk.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_MoveToJunk.Tag = "mail";
        this.stripButton_MoveToJunk.Click += new System.EventHandler(this.stripButton_MoveToJunk_Click);
        // 
        // menuItem_Junk_MoveToJunk
        // 
        this.menuItem_Junk_MoveToJunk.Name = "menuItem_Junk_MoveToJunk";
        resources.ApplyResources(this.menuItem_Junk_MoveToJunk, "menuItem_Junk_MoveToJunk");
        this.menuItem_Junk_MoveToJunk.Click += new System.EventHandler(this.menuItem_Junk_MoveToJunk_Click);
        // 
        // menuItem_Junk_MoveToJunkAndBlacklistEmail
        // 
        this.menuItem_Junk_MoveToJunkAndBlacklistEmail.Name = "menuItem_Junk_MoveToJunkAndBlacklistEmail";
        resources.ApplyResources(this.menuItem_Junk_MoveToJunkAndBlacklistEmail, "menuItem_Junk_MoveToJunkAndBlacklistEmail");
        this.menuItem_Junk_MoveToJunkAndBlacklistEmail.Click += new System.EventHandler(this.menuItem_Junk_MoveToJunkAndBlacklistEmail_Click);
        // 
        // menuItem_Junk_MoveToJunkAndBlacklistDomain
        // 
        this.menuItem_Junk_MoveToJunkAndBlacklistDomain.Name = "menuItem_Junk_MoveToJunkAndBlacklistDomain";
        resources.ApplyResources(this.menuItem_Junk_MoveToJunkAndBlacklistDomain, "menuItem_Junk_MoveToJunkAndBlacklistDomain");
        this.menuItem_Junk_MoveToJunkAndBlacklistDomain.Click += new System.EventHandler(this.menuItem_Junk_MoveToJunkAndBlacklistDomain_Click);
        // 
        // stripButton_MoveToInbox
        // 
        this.stripButton_MoveToInbox.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_Inbox_MoveToInbox,
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail,
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain});
        this.stripButton_MoveToInbox.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_MoveToInbox, "stripButton_MoveToInbox");
        this.stripButton_MoveToInbox.Name = "stripButton_MoveToInbox";
        this.stripButton_MoveToInbox.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_MoveToInbox.Tag = "mail";
        this.stripButton_MoveToInbox.Click += new System.EventHandler(this.stripButton_MoveToInbox_Click);
        // 
        // menuItem_Inbox_MoveToInbox
        // 
        this.menuItem_Inbox_MoveToInbox.Name = "menuItem_Inbox_MoveToInbox";
        resources.ApplyResources(this.menuItem_Inbox_MoveToInbox, "menuItem_Inbox_MoveToInbox");
        this.menuItem_Inbox_MoveToInbox.Click += new System.EventHandler(this.menuItem_Inbox_MoveToInbox_Click);
        // 
        // menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail
        // 
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail.Name = "menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail";
        resources.ApplyResources(this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail, "menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail");
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail.Click += new System.EventHandler(this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click);
        // 
        // menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain
        // 
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain.Name = "menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain";
        resources.ApplyResources(this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain, "menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain");
        this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain.Click += new System.EventHandler(this.menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click);
        // 
        // stripButton_CreateTaskFromMessage
        // 
        this.stripButton_CreateTaskFromMessage.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_CreateTaskFromMessage, "stripButton_CreateTaskFromMessage");
        this.stripButton_CreateTaskFromMessage.Name = "stripButton_CreateTaskFromMessage";
        this.stripButton_CreateTaskFromMessage.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_CreateTaskFromMessage.Tag = "mail";
        this.stripButton_CreateTaskFromMessage.Click += new System.EventHandler(this.stripButton_CreateTaskFromMessage_Click);
        // 
        // stripButton_CreateEventFromMessage
        // 
        this.stripButton_CreateEventFromMessage.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_CreateEventFromMessage, "stripButton_CreateEventFromMessage");
        this.stripButton_CreateEventFromMessage.Name = "stripButton_CreateEventFromMessage";
        this.stripButton_CreateEventFromMessage.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_CreateEventFromMessage.Tag = "mail";
        this.stripButton_CreateEventFromMessage.Click += new System.EventHandler(this.stripButton_CreateEventFromMessage_Click);
        // 
        // stripButton_CopyToFolder
        // 
        resources.ApplyResources(this.stripButton_CopyToFolder, "stripButton_CopyToFolder");
        this.stripButton_CopyToFolder.Name = "stripButton_CopyToFolder";
        this.stripButton_CopyToFolder.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_CopyToFolder.Tag = "mail;event;task;contact";
        this.stripButton_CopyToFolder.Click += new System.EventHandler(this.stripButton_CopyToFolder_Click);
        this.stripButton_CopyToFolder.RefreshToolstripItemsAfterOpening = true;
        // 
        // stripButton_MoveToFolder
        // 
        resources.ApplyResources(this.stripButton_MoveToFolder, "stripButton_MoveToFolder");
        this.stripButton_MoveToFolder.Name = "stripButton_MoveToFolder";
        this.stripButton_MoveToFolder.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_MoveToFolder.Tag = "mail;event;task;contact";
        this.stripButton_MoveToFolder.Click += new System.EventHandler(this.stripButton_MoveToFolder_Click);
        this.stripButton_MoveToFolder.RefreshToolstripItemsAfterOpening = true;
        // 
        // stripButton_Print
        // 
        resources.ApplyResources(this.stripButton_Print, "stripButton_Print");
        this.stripButton_Print.Name = "stripButton_Print";
        this.stripButton_Print.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_Print.Tag = "mail;event;task;contact";
        this.stripButton_Print.Click += new System.EventHandler(this.stripButton_Print_Click);
        // 
        // stripButton_EditNote
        // 
        this.stripButton_EditNote.GroupKey = "mail";
        resources.ApplyResources(this.stripButton_EditNote, "stripButton_EditNote");
        this.stripButton_EditNote.Name = "stripButton_EditNote";
        this.stripButton_EditNote.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
        this.stripButton_EditNote.Tag = "mail";
        this.stripButton_EditNote.Click += new System.EventHandler(this.stripButton_EditNote_Click);
        // 
        // controlToolStrip_Caption
        // 
        resources.ApplyResources(this.controlToolStrip_Caption, "controlToolStrip_Caption");
        this.controlToolStrip_Caption.Controls.Add(this.toolStripButton_Menu);
        this.controlToolStrip_Caption.Items.Add(this.toolStripButton_Menu);
        this.controlToolStrip_Caption.MoreButtonKind = MailClient.Common.UI.Controls.ControlToolStrip.MoreButtonVisibility.Show;
        this.controlToolStrip_Caption.Name = "controlToolStrip_Caption";
        // 
        // toolStripItemsLoader_Mail
        // 
        this.toolStripItemsLoader_Mail.IgnoredGroups = "";
        this.toolStripItemsLoader_Mail.SettingsKey = "toolStripItems_Mail";
        this.toolStripItemsLoader_Mail.ToolStrip = this.toolStrip_Main;
        this.toolStripItemsLoader_Mail.Loaded += new System.EventHandler(this.toolStripItemsLoader_Mail_Loaded);
        // 
        // formMail
        // 
        resources.ApplyResources(this, "$this");
        this.CaptionToolStrip = this.controlToolStrip_Caption;
        this.ShowIcon = false;
        this.Controls.Add(this.controlToolStrip_Caption);
        this.Controls.Add(this.controlMessageDetail1);
        this.Controls.Add(this.toolStrip_Main);
        this.IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
        this.KeyPreview = true;
        this.Name = "formMail";
        this.realPosition1.SetRestoreLocation(this, true);
        this.Shown += new System.EventHandler(this.formMail_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.realPosition1)).EndInit();
        this.toolStrip_Main.ResumeLayout(false);
        this.toolStrip_Main.PerformLayout();
        this.contextMenu_Customize.ResumeLayout(false);
        this.controlToolStrip_Caption.ResumeLayout(false);
        this.controlToolStrip_Caption.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}

namespace MailClient.UI.Controls
{
    partial class controlEvents
    {
        private const string SummaryColumnName = "Summary";
        private const string LocationColumnName = "Location";
        private const string DescriptionColumnName = "Description";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlEvents));
            this.menuStripNoData = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_NoData_NewEvent = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_NoData_NewAllDayEvent = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuStripContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Context_Open = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Accepted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Declined = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Tentative = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Completed = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_InProgress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SeparatorStatus = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
            this.menuItem_Context_Private = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_InviteAttendees = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.separator_ReplyForward = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_SendEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ForwardAsiCal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Forward_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.separator_OnlineMeeting = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_ChangeToOnlineMeeting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_JoinOnlineMeeting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_PrintSelected = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Export = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Export_ExportToCSV = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Export_ExportToHTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_ShowAsICalendar = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuStripGroupHeader = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_GroupHeader_CollapseAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExpandAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
            this.menuItem_GroupHeader_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_PrintSelected = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_ExportList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExportList_ExportList_ExportToCSV = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExportList_ExportToHTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.eventSavedPopup = new ControlAnimatedPopUp();
            this.menuStripFilterContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_Filter_FilterBy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_WithAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Recurrent = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Private = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_OnlineMeeting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_Participants = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_NoParticipant = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
            this.menuItem_Context_ShowAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Free = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Tentative = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_Busy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_ShowAs_OutOfOffice = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Properties = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuStripNoData.SuspendLayout();
            this.menuStripContext.SuspendLayout();
            this.menuStripGroupHeader.SuspendLayout();
            this.menuStripFilterContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlDataGrid
            // 
            resources.ApplyResources(this.controlDataGrid, "controlDataGrid");
            this.controlDataGrid.ContextMenuStrip = this.menuStripContext;
            this.controlDataGrid.FilterContextMenuStrip = this.menuStripFilterContext;
            this.controlDataGrid.GroupHeaderContextMenuStrip = this.menuStripGroupHeader;
            this.controlDataGrid.NoDataContextMenuStrip = this.menuStripNoData;
            // 
            // menuStripNoData
            // 
            this.menuStripNoData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_NoData_NewEvent,
            this.menuItem_NoData_NewAllDayEvent});
            this.menuStripNoData.Name = "menuStripNoDataLocationContext";
            resources.ApplyResources(this.menuStripNoData, "menuStripNoData");
            this.menuStripNoData.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripNoData_Opening);
            // 
            // menuItem_NoData_NewEvent
            // 
            this.menuItem_NoData_NewEvent.Name = "menuItem_NoData_NewEvent";
            resources.ApplyResources(this.menuItem_NoData_NewEvent, "menuItem_NoData_NewEvent");
            this.menuItem_NoData_NewEvent.Click += new System.EventHandler(this.newEventToolStripMenuItem_Click);
            // 
            // menuItem_NoData_NewAllDayEvent
            // 
            this.menuItem_NoData_NewAllDayEvent.Name = "menuItem_NoData_NewAllDayEvent";
            resources.ApplyResources(this.menuItem_NoData_NewAllDayEvent, "menuItem_NoData_NewAllDayEvent");
            this.menuItem_NoData_NewAllDayEvent.Click += new System.EventHandler(this.newAllDayEventToolStripMenuItem_Click);
            // 
            // menuStripContext
            // 
            this.menuStripContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Open,
            this.menuItem_Context_Separator1,
            this.menuItem_Context_Accepted,
            this.menuItem_Context_Declined,
            this.menuItem_Context_Tentative,
            this.menuItem_Context_Completed,
            this.menuItem_Context_InProgress,
            this.menuItem_Context_SeparatorStatus,
            this.menuItem_Context_Tag,
            this.menuItem_Context_Private,
            this.menuItem_Context_ShowAs,
            this.menuItem_Context_Reminder,
            this.menuItem_Context_InviteAttendees,
            this.separator_ReplyForward,
            this.menuItem_Context_SendEmail,
            this.menuItem_Context_Reply,
            this.menuItem_Context_ReplyAll,
            this.menuItem_Context_Forward,
            this.separator_OnlineMeeting,
            this.menuItem_Context_ChangeToOnlineMeeting,
            this.menuItem_Context_JoinOnlineMeeting,
            this.toolStripSeparator7,
            this.menuItem_Context_SaveAs,
            this.menuItem_Context_Delete,
            this.toolStripSeparator1,
            this.menuItem_Context_MoveToFolder,
            this.menuItem_Context_CopyToFolder,
            this.menuItem_Context_Separator2,
            this.menuItem_Context_Print,
            this.menuItem_Context_PrintSelected,
            this.toolStripSeparator8,
            this.menuItem_Context_Export,
            this.toolStripSeparator4,
            this.menuItem_Context_Properties,
            this.menuItem_Context_ShowAsICalendar});
            this.menuStripContext.Name = "contextMenuMessages";
            resources.ApplyResources(this.menuStripContext, "menuStripContext");
            this.menuStripContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
            // 
            // menuItem_Context_Open
            // 
            this.menuItem_Context_Open.Name = "menuItem_Context_Open";
            resources.ApplyResources(this.menuItem_Context_Open, "menuItem_Context_Open");
            this.menuItem_Context_Open.Click += new System.EventHandler(this.menuItem_Context_Open_Click);
            // 
            // menuItem_Context_Separator1
            // 
            this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
            resources.ApplyResources(this.menuItem_Context_Separator1, "menuItem_Context_Separator1");
            // 
            // menuItem_Context_Accepted
            // 
            this.menuItem_Context_Accepted.Name = "menuItem_Context_Accepted";
            resources.ApplyResources(this.menuItem_Context_Accepted, "menuItem_Context_Accepted");
            this.menuItem_Context_Accepted.Click += new System.EventHandler(this.menuItem_Context_Accepted_Click);
            // 
            // menuItem_Context_Declined
            // 
            this.menuItem_Context_Declined.Name = "menuItem_Context_Declined";
            resources.ApplyResources(this.menuItem_Context_Declined, "menuItem_Context_Declined");
            this.menuItem_Context_Declined.Click += new System.EventHandler(this.menuItem_Context_Declined_Click);
            // 
            // menuItem_Context_Tentative
            // 
            this.menuItem_Context_Tentative.Name = "menuItem_Context_Tentative";
            resources.ApplyResources(this.menuItem_Context_Tentative, "menuItem_Context_Tentative");
            this.menuItem_Context_Tentative.Click += new System.EventHandler(this.menuItem_Context_Tentative_Click);
            // 
            // menuItem_Context_Completed
            // 
            this.menuItem_Context_Completed.Name = "menuItem_Context_Completed";
            resources.ApplyResources(this.menuItem_Context_Completed, "menuItem_Context_Completed");
            this.menuItem_Context_Completed.Click += new System.EventHandler(this.menuItem_Context_Completed_Click);
            // 
            // menuItem_Context_InProgress
            // 
            this.menuItem_Context_InProgress.Name = "menuItem_Context_InProgress";
            resources.ApplyResources(this.menuItem_Context_InProgress, "menuItem_Context_InProgress");
            this.menuItem_Context_InProgress.Click += new System.EventHandler(this.menuItem_Context_InProgress_Click);
            // 
            // menuItem_Context_SeparatorStatus
            // 
            this.menuItem_Context_SeparatorStatus.Name = "menuItem_Context_SeparatorStatus";
            resources.ApplyResources(this.menuItem_Context_SeparatorStatus, "menuItem_Context_SeparatorStatus");
            // 
            // menuItem_Context_Tag
            // 
            this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
            this.menuItem_Context_Tag.ParentItemType = MailClient.Storage.Application.ItemType.Event;
            this.menuItem_Context_Tag.ShowCategoryTreeOnFirstUse = false;
            resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
            this.menuItem_Context_Tag.UseActiveItems = false;
            // 
            // menuItem_Context_Private
            // 
            this.menuItem_Context_Private.Name = "menuItem_Context_Private";
            resources.ApplyResources(this.menuItem_Context_Private, "menuItem_Context_Private");
            this.menuItem_Context_Private.Click += new System.EventHandler(this.menuItem_Context_Private_Click);
            // 
            // menuItem_Context_Reminder
            // 
            this.menuItem_Context_Reminder.Name = "menuItem_Context_Reminder";
            resources.ApplyResources(this.menuItem_Context_Reminder, "menuItem_Context_Reminder");
            this.menuItem_Context_Reminder.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuItem_Context_Reminder_DropDownItemClicked);
            // 
            // menuItem_Context_InviteAttendees
            // 
            this.menuItem_Context_InviteAttendees.Name = "menuItem_Context_InviteAttendees";
            resources.ApplyResources(this.menuItem_Context_InviteAttendees, "menuItem_Context_InviteAttendees");
            this.menuItem_Context_InviteAttendees.Click += new System.EventHandler(this.menuItem_Context_InviteAttendees_Click);
            // 
            // separator_ReplyForward
            // 
            this.separator_ReplyForward.Name = "separator_ReplyForward";
            resources.ApplyResources(this.separator_ReplyForward, "separator_ReplyForward");
            // 
            // menuItem_Context_SendEmail
            // 
            this.menuItem_Context_SendEmail.Name = "menuItem_Context_SendEmail";
            resources.ApplyResources(this.menuItem_Context_SendEmail, "menuItem_Context_SendEmail");
            this.menuItem_Context_SendEmail.Click += new System.EventHandler(this.menuItem_Context_SendEmail_Click);
            // 
            // menuItem_Context_Reply
            // 
            this.menuItem_Context_Reply.Name = "menuItem_Context_Reply";
            resources.ApplyResources(this.menuItem_Context_Reply, "menuItem_Context_Reply");
            this.menuItem_Context_Reply.Click += new System.EventHandler(this.menuItem_Context_Reply_Click);
            // 
            // menuItem_Context_ReplyAll
            // 
            this.menuItem_Context_ReplyAll.Name = "menuItem_Context_ReplyAll";
            resources.ApplyResources(this.menuItem_Context_ReplyAll, "menuItem_Context_ReplyAll");
            this.menuItem_Context_ReplyAll.Click += new System.EventHandler(this.menuItem_Context_ReplyAll_Click);
            // 
            // menuItem_Context_Forward
            // 
            this.menuItem_Context_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Forward_Forward,
            this.menuItem_Context_ForwardAsiCal});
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
            // menuItem_Context_ForwardAsiCal
            // 
            this.menuItem_Context_ForwardAsiCal.Name = "menuItem_Context_ForwardAsiCal";
            resources.ApplyResources(this.menuItem_Context_ForwardAsiCal, "menuItem_Context_ForwardAsiCal");
            this.menuItem_Context_ForwardAsiCal.Click += new System.EventHandler(this.menuItem_Context_ForwardAsiCal_Click);
            // 
            // separator_OnlineMeeting
            // 
            this.separator_OnlineMeeting.Name = "separator_OnlineMeeting";
            resources.ApplyResources(this.separator_OnlineMeeting, "separator_OnlineMeeting");
            // 
            // menuItem_Context_ChangeToOnlineMeeting
            // 
            this.menuItem_Context_ChangeToOnlineMeeting.Name = "menuItem_Context_ChangeToOnlineMeeting";
            resources.ApplyResources(this.menuItem_Context_ChangeToOnlineMeeting, "menuItem_Context_ChangeToOnlineMeeting");
            this.menuItem_Context_ChangeToOnlineMeeting.Click += new System.EventHandler(this.menuItem_Context_ChangeToOnlineMeeting_Click);
            // 
            // menuItem_Context_JoinOnlineMeeting
            // 
            this.menuItem_Context_JoinOnlineMeeting.Name = "menuItem_Context_JoinOnlineMeeting";
            resources.ApplyResources(this.menuItem_Context_JoinOnlineMeeting, "menuItem_Context_JoinOnlineMeeting");
            this.menuItem_Context_JoinOnlineMeeting.Click += new System.EventHandler(this.menuItem_Context_JoinOnlineMeeting_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // menuItem_Context_SaveAs
            // 
            this.menuItem_Context_SaveAs.Name = "menuItem_Context_SaveAs";
            resources.ApplyResources(this.menuItem_Context_SaveAs, "menuItem_Context_SaveAs");
            this.menuItem_Context_SaveAs.Click += new System.EventHandler(this.menuItem_Context_SaveAs_Click);
            // 
            // menuItem_Context_Delete
            // 
            this.menuItem_Context_Delete.Name = "menuItem_Context_Delete";
            resources.ApplyResources(this.menuItem_Context_Delete, "menuItem_Context_Delete");
            this.menuItem_Context_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItem_Context_MoveToFolder
            // 
            this.menuItem_Context_MoveToFolder.Name = "menuItem_Context_MoveToFolder";
            resources.ApplyResources(this.menuItem_Context_MoveToFolder, "menuItem_Context_MoveToFolder");
            this.menuItem_Context_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);
            // 
            // menuItem_Context_CopyToFolder
            // 
            this.menuItem_Context_CopyToFolder.Name = "menuItem_Context_CopyToFolder";
            resources.ApplyResources(this.menuItem_Context_CopyToFolder, "menuItem_Context_CopyToFolder");
            this.menuItem_Context_CopyToFolder.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);
            // 
            // menuItem_Context_Separator2
            // 
            this.menuItem_Context_Separator2.Name = "menuItem_Context_Separator2";
            resources.ApplyResources(this.menuItem_Context_Separator2, "menuItem_Context_Separator2");
            // 
            // menuItem_Context_Print
            // 
            this.menuItem_Context_Print.Name = "menuItem_Context_Print";
            resources.ApplyResources(this.menuItem_Context_Print, "menuItem_Context_Print");
            this.menuItem_Context_Print.Click += new System.EventHandler(this.menuItem_Context_Print_Click);
            // 
            // menuItem_Context_PrintSelected
            // 
            this.menuItem_Context_PrintSelected.Name = "menuItem_Context_PrintSelected";
            resources.ApplyResources(this.menuItem_Context_PrintSelected, "menuItem_Context_PrintSelected");
            this.menuItem_Context_PrintSelected.Click += new System.EventHandler(this.menuItem_Context_PrintSelected_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // menuItem_Context_Export
            // 
            this.menuItem_Context_Export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Export_ExportToCSV,
            this.menuItem_Context_Export_ExportToHTML});
            this.menuItem_Context_Export.Name = "menuItem_Context_Export";
            resources.ApplyResources(this.menuItem_Context_Export, "menuItem_Context_Export");
            // 
            // menuItem_Context_Export_ExportToCSV
            // 
            this.menuItem_Context_Export_ExportToCSV.Name = "menuItem_Context_Export_ExportToCSV";
            resources.ApplyResources(this.menuItem_Context_Export_ExportToCSV, "menuItem_Context_Export_ExportToCSV");
            this.menuItem_Context_Export_ExportToCSV.Click += new System.EventHandler(this.menuItem_Context_Export_ExportToCSV_Click);
            // 
            // menuItem_Context_Export_ExportToHTML
            // 
            this.menuItem_Context_Export_ExportToHTML.Name = "menuItem_Context_Export_ExportToHTML";
            resources.ApplyResources(this.menuItem_Context_Export_ExportToHTML, "menuItem_Context_Export_ExportToHTML");
            this.menuItem_Context_Export_ExportToHTML.Click += new System.EventHandler(this.menuItem_Context_Export_ExportToHTML_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuItem_Context_ShowAsICalendar
            // 
            this.menuItem_Context_ShowAsICalendar.Name = "menuItem_Context_ShowAsICalendar";
            resources.ApplyResources(this.menuItem_Context_ShowAsICalendar, "menuItem_Context_ShowAsICalendar");
            this.menuItem_Context_ShowAsICalendar.Click += new System.EventHandler(this.menuItem_Context_ShowAsICalendar_Click);
            // 
            // menuItem_Context_Properties
            // 
            this.menuItem_Context_Properties.Name = "menuItem_Context_Properties";
            resources.ApplyResources(this.menuItem_Context_Properties, "menuItem_Context_Properties");
            this.menuItem_Context_Properties.Click += new System.EventHandler(this.menuItem_Context_Properties_Click);
            // 
            // menuStripGroupHeader
            // 
            this.menuStripGroupHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_GroupHeader_CollapseAll,
            this.menuItem_GroupHeader_ExpandAll,
            this.menuItem_GroupHeader_Separator1,
            this.menuItem_GroupHeader_Tag,
            this.menuItem_GroupHeader_Separator2,
            this.menuItem_GroupHeader_SaveAs,
            this.menuItem_GroupHeader_Delete,
            this.menuItem_GroupHeader_Separator3,
            this.menuItem_GroupHeader_MoveToFolder,
            this.menuItem_GroupHeader_CopyToFolder,
            this.menuItem_GroupHeader_Separator4,
            this.menuItem_GroupHeader_PrintSelected,
            this.menuItem_GroupHeader_Separator5,
            this.menuItem_GroupHeader_ExportList});
            this.menuStripGroupHeader.Name = "contextMenuMessages";
            resources.ApplyResources(this.menuStripGroupHeader, "menuStripGroupHeader");
            this.menuStripGroupHeader.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
            // 
            // menuItem_GroupHeader_CollapseAll
            // 
            this.menuItem_GroupHeader_CollapseAll.Name = "menuItem_GroupHeader_CollapseAll";
            resources.ApplyResources(this.menuItem_GroupHeader_CollapseAll, "menuItem_GroupHeader_CollapseAll");
            this.menuItem_GroupHeader_CollapseAll.Click += new System.EventHandler(this.menuItem_GroupHeader_CollapseAll_Click);
            // 
            // menuItem_GroupHeader_ExpandAll
            // 
            this.menuItem_GroupHeader_ExpandAll.Name = "menuItem_GroupHeader_ExpandAll";
            resources.ApplyResources(this.menuItem_GroupHeader_ExpandAll, "menuItem_GroupHeader_ExpandAll");
            this.menuItem_GroupHeader_ExpandAll.Click += new System.EventHandler(this.menuItem_GroupHeader_ExpandAll_Click);
            // 
            // menuItem_GroupHeader_Separator1
            // 
            this.menuItem_GroupHeader_Separator1.Name = "menuItem_GroupHeader_Separator1";
            resources.ApplyResources(this.menuItem_GroupHeader_Separator1, "menuItem_GroupHeader_Separator1");
            // 
            // menuItem_GroupHeader_Tag
            // 
            this.menuItem_GroupHeader_Tag.Name = "menuItem_GroupHeader_Tag";
            this.menuItem_GroupHeader_Tag.ParentItemType = MailClient.Storage.Application.ItemType.Contact;
            this.menuItem_GroupHeader_Tag.ShowCategoryTreeOnFirstUse = true;
            resources.ApplyResources(this.menuItem_GroupHeader_Tag, "menuItem_GroupHeader_Tag");
            this.menuItem_GroupHeader_Tag.UseActiveItems = false;
            // 
            // menuItem_GroupHeader_Separator2
            // 
            this.menuItem_GroupHeader_Separator2.Name = "menuItem_GroupHeader_Separator2";
            resources.ApplyResources(this.menuItem_GroupHeader_Separator2, "menuItem_GroupHeader_Separator2");
            // 
            // menuItem_GroupHeader_SaveAs
            // 
            this.menuItem_GroupHeader_SaveAs.Name = "menuItem_GroupHeader_SaveAs";
            resources.ApplyResources(this.menuItem_GroupHeader_SaveAs, "menuItem_GroupHeader_SaveAs");
            this.menuItem_GroupHeader_SaveAs.Click += new System.EventHandler(this.menuItem_Context_SaveAs_Click);
            // 
            // menuItem_GroupHeader_Delete
            // 
            this.menuItem_GroupHeader_Delete.Name = "menuItem_GroupHeader_Delete";
            resources.ApplyResources(this.menuItem_GroupHeader_Delete, "menuItem_GroupHeader_Delete");
            this.menuItem_GroupHeader_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);
            // 
            // menuItem_GroupHeader_Separator3
            // 
            this.menuItem_GroupHeader_Separator3.Name = "menuItem_GroupHeader_Separator3";
            resources.ApplyResources(this.menuItem_GroupHeader_Separator3, "menuItem_GroupHeader_Separator3");
            // 
            // menuItem_GroupHeader_MoveToFolder
            // 
            this.menuItem_GroupHeader_MoveToFolder.Name = "menuItem_GroupHeader_MoveToFolder";
            resources.ApplyResources(this.menuItem_GroupHeader_MoveToFolder, "menuItem_GroupHeader_MoveToFolder");
            this.menuItem_GroupHeader_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);
            // 
            // menuItem_GroupHeader_CopyToFolder
            // 
            this.menuItem_GroupHeader_CopyToFolder.Name = "menuItem_GroupHeader_CopyToFolder";
            resources.ApplyResources(this.menuItem_GroupHeader_CopyToFolder, "menuItem_GroupHeader_CopyToFolder");
            this.menuItem_GroupHeader_CopyToFolder.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);
            // 
            // menuItem_GroupHeader_Separator4
            // 
            this.menuItem_GroupHeader_Separator4.Name = "menuItem_GroupHeader_Separator4";
            resources.ApplyResources(this.menuItem_GroupHeader_Separator4, "menuItem_GroupHeader_Separator4");
            // 
            // menuItem_GroupHeader_PrintSelected
            // 
            this.menuItem_GroupHeader_PrintSelected.Name = "menuItem_GroupHeader_PrintSelected";
            resources.ApplyResources(this.menuItem_GroupHeader_PrintSelected, "menuItem_GroupHeader_PrintSelected");
            this.menuItem_GroupHeader_PrintSelected.Click += new System.EventHandler(this.menuItem_Context_PrintSelected_Click);
            // 
            // menuItem_GroupHeader_Separator5
            // 
            this.menuItem_GroupHeader_Separator5.Name = "menuItem_GroupHeader_Separator5";
            resources.ApplyResources(this.menuItem_GroupHeader_Separator5, "menuItem_GroupHeader_Separator5");
            // 
            // menuItem_GroupHeader_ExportList
            // 
            this.menuItem_GroupHeader_ExportList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_GroupHeader_ExportList_ExportList_ExportToCSV,
            this.menuItem_GroupHeader_ExportList_ExportToHTML});
            this.menuItem_GroupHeader_ExportList.Name = "menuItem_GroupHeader_ExportList";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList, "menuItem_GroupHeader_ExportList");
            // 
            // menuItem_GroupHeader_ExportList_ExportList_ExportToCSV
            // 
            this.menuItem_GroupHeader_ExportList_ExportList_ExportToCSV.Name = "menuItem_GroupHeader_ExportList_ExportList_ExportToCSV";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportList_ExportToCSV, "menuItem_GroupHeader_ExportList_ExportList_ExportToCSV");
            this.menuItem_GroupHeader_ExportList_ExportList_ExportToCSV.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToCSV_Click);
            // 
            // menuItem_GroupHeader_ExportList_ExportToHTML
            // 
            this.menuItem_GroupHeader_ExportList_ExportToHTML.Name = "menuItem_GroupHeader_ExportList_ExportToHTML";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportToHTML, "menuItem_GroupHeader_ExportList_ExportToHTML");
            this.menuItem_GroupHeader_ExportList_ExportToHTML.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToHTML_Click);
            // 
            // eventSavedPopup
            // 
            resources.ApplyResources(this.eventSavedPopup, "eventSavedPopup");
            this.eventSavedPopup.Name = "eventSavedPopup";
            // 
            // menuStripFilterContext
            // 
            this.menuStripFilterContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Filter_FilterBy,
            this.menuItem_Filter_Separator1,
            this.menuItem_Filter_WithAttachments,
            this.menuItem_Filter_Recurrent,
            this.menuItem_Filter_Private,
            this.menuItem_Filter_OnlineMeeting,
            this.menuItem_Filter_Separator2,
            this.menuItem_Filter_Participants,
            this.menuItem_Filter_NoParticipant,
            this.toolStripSeparator5,
            this.menuItem_Filter_Tag});
            this.menuStripFilterContext.Name = "menuStripFilterContext";
            resources.ApplyResources(this.menuStripFilterContext, "menuStripFilterContext");
            this.menuStripFilterContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripFilterContext_Opening);
            // 
            // menuItem_Filter_FilterBy
            // 
            resources.ApplyResources(this.menuItem_Filter_FilterBy, "menuItem_Filter_FilterBy");
            this.menuItem_Filter_FilterBy.Name = "menuItem_Filter_FilterBy";
            // 
            // menuItem_Filter_Separator1
            // 
            this.menuItem_Filter_Separator1.Name = "menuItem_Filter_Separator1";
            resources.ApplyResources(this.menuItem_Filter_Separator1, "menuItem_Filter_Separator1");
            // 
            // menuItem_Filter_WithAttachments
            // 
            this.menuItem_Filter_WithAttachments.Name = "menuItem_Filter_WithAttachments";
            resources.ApplyResources(this.menuItem_Filter_WithAttachments, "menuItem_Filter_WithAttachments");
            this.menuItem_Filter_WithAttachments.Click += new System.EventHandler(this.menuItem_Filter_WithAttachments_Click);
            // 
            // menuItem_Filter_Recurrent
            // 
            this.menuItem_Filter_Recurrent.Name = "menuItem_Filter_Recurrent";
            resources.ApplyResources(this.menuItem_Filter_Recurrent, "menuItem_Filter_Recurrent");
            this.menuItem_Filter_Recurrent.Click += new System.EventHandler(this.menuItem_Filter_Recurrent_Click);
            // 
            // menuItem_Filter_Private
            // 
            this.menuItem_Filter_Private.Name = "menuItem_Filter_Private";
            resources.ApplyResources(this.menuItem_Filter_Private, "menuItem_Filter_Private");
            this.menuItem_Filter_Private.Click += new System.EventHandler(this.menuItem_Filter_Private_Click);
            // 
            // menuItem_Filter_OnlineMeeting
            // 
            this.menuItem_Filter_OnlineMeeting.Name = "menuItem_Filter_OnlineMeeting";
            resources.ApplyResources(this.menuItem_Filter_OnlineMeeting, "menuItem_Filter_OnlineMeeting");
            this.menuItem_Filter_OnlineMeeting.Click += new System.EventHandler(this.menuItem_Filter_OnlineMeeting_Click);
            // 
            // menuItem_Filter_Separator2
            // 
            this.menuItem_Filter_Separator2.Name = "menuItem_Filter_Separator2";
            resources.ApplyResources(this.menuItem_Filter_Separator2, "menuItem_Filter_Separator2");
            // 
            // menuItem_Filter_Participants
            // 
            this.menuItem_Filter_Participants.Name = "menuItem_Filter_Participants";
            resources.ApplyResources(this.menuItem_Filter_Participants, "menuItem_Filter_Participants");
            this.menuItem_Filter_Participants.Click += new System.EventHandler(this.menuItem_Filter_Participants_Click);
            // 
            // menuItem_Filter_NoParticipant
            // 
            this.menuItem_Filter_NoParticipant.Name = "menuItem_Filter_NoParticipant";
            resources.ApplyResources(this.menuItem_Filter_NoParticipant, "menuItem_Filter_NoParticipant");
            this.menuItem_Filter_NoParticipant.Click += new System.EventHandler(this.menuItem_Filter_NoParticipant_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuItem_Filter_Tag
            // 
            this.menuItem_Filter_Tag.Name = "menuItem_Filter_Tag";
            this.menuItem_Filter_Tag.ParentItemType = MailClient.Storage.Application.ItemType.Event;
            this.menuItem_Filter_Tag.ShowCategoryTreeOnFirstUse = false;
            resources.ApplyResources(this.menuItem_Filter_Tag, "menuItem_Filter_Tag");
            this.menuItem_Filter_Tag.CategoryNamesChanged += new System.EventHandler(this.menuItem_Filter_Tag_CategoriesChanged);
            this.menuItem_Filter_Tag.Click += new System.EventHandler(this.menuItem_Filter_Tag_Click);
            // 
            // menuItem_Context_ShowAs
            // 
            this.menuItem_Context_ShowAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.menuItem_Context_ShowAs_Free.Click += new System.EventHandler(this.menuItem_Context_ShowAs_Free_Click);
            // 
            // menuItem_Context_ShowAs_Tentative
            // 
            this.menuItem_Context_ShowAs_Tentative.Name = "menuItem_Context_ShowAs_Tentative";
            resources.ApplyResources(this.menuItem_Context_ShowAs_Tentative, "menuItem_Context_ShowAs_Tentative");
            this.menuItem_Context_ShowAs_Tentative.Click += new System.EventHandler(this.menuItem_Context_ShowAs_Tentative_Click);
            // 
            // menuItem_Context_ShowAs_Busy
            // 
            this.menuItem_Context_ShowAs_Busy.Name = "menuItem_Context_ShowAs_Busy";
            resources.ApplyResources(this.menuItem_Context_ShowAs_Busy, "menuItem_Context_ShowAs_Busy");
            this.menuItem_Context_ShowAs_Busy.Click += new System.EventHandler(this.menuItem_Context_ShowAs_Busy_Click);
            // 
            // menuItem_Context_ShowAs_OutOfOffice
            // 
            this.menuItem_Context_ShowAs_OutOfOffice.Name = "menuItem_Context_ShowAs_OutOfOffice";
            resources.ApplyResources(this.menuItem_Context_ShowAs_OutOfOffice, "menuItem_Context_ShowAs_OutOfOffice");
            this.menuItem_Context_ShowAs_OutOfOffice.Click += new System.EventHandler(this.menuItem_Context_ShowAs_OutOfOffice_Click);
            // 
            // controlEvents
            // 
            this.AllowDrop = true;
            this.ContextMenuStrip = this.menuStripContext;
            this.Controls.Add(this.eventSavedPopup);
            resources.ApplyResources(this, "$this");
            this.FilterContextMenuStrip = this.menuStripFilterContext;
            this.GroupHeaderContextMenuStrip = this.menuStripGroupHeader;
            this.Name = "controlEvents";
            this.NoDataContextMenuStrip = this.menuStripNoData;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.controlEvents_DragDrop);
            this.Controls.SetChildIndex(this.controlDataGrid, 0);
            this.Controls.SetChildIndex(this.controlWaiting1, 0);
            this.Controls.SetChildIndex(this.eventSavedPopup, 0);
            this.menuStripNoData.ResumeLayout(false);
            this.menuStripContext.ResumeLayout(false);
            this.menuStripGroupHeader.ResumeLayout(false);
            this.menuStripFilterContext.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripNoData;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_NoData_NewEvent;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_NoData_NewAllDayEvent;
        private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripContext;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Open;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_SaveAs;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Print;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MoveToFolder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_CopyToFolder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Delete;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAsICalendar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize menuItem_Context_Tag;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_PrintSelected;
        private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripGroupHeader;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_SaveAs;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_PrintSelected;
        private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_MoveToFolder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_CopyToFolder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_Delete;
        private MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize menuItem_GroupHeader_Tag;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_CollapseAll;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExpandAll;
        private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export_ExportToCSV;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Export_ExportToHTML;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator3;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportList_ExportToCSV;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToHTML;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Accepted;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Declined;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Tentative;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Completed;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_InProgress;
        private System.Windows.Forms.ToolStripSeparator menuItem_Context_SeparatorStatus;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reminder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator4;
        private System.Windows.Forms.ToolStripSeparator menuItem_GroupHeader_Separator5;
        private ControlAnimatedPopUp eventSavedPopup;
        private System.Windows.Forms.ToolStripSeparator separator_ReplyForward;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_SendEmail;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Reply;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ReplyAll;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Forward;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ForwardAsiCal;
        private System.Windows.Forms.ToolStripSeparator separator_OnlineMeeting;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ChangeToOnlineMeeting;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_JoinOnlineMeeting;
        private MailClient.Common.UI.Controls.ContextMenuStripEx menuStripFilterContext;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_FilterBy;
        private System.Windows.Forms.ToolStripSeparator menuItem_Filter_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_WithAttachments;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Recurrent;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Private;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_OnlineMeeting;
        private System.Windows.Forms.ToolStripSeparator menuItem_Filter_Separator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_Participants;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Filter_NoParticipant;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory menuItem_Filter_Tag;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Private;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_InviteAttendees;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAs;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAs_Free;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAs_Tentative;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAs_Busy;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_ShowAs_OutOfOffice;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Forward_Forward;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_Properties;
    }
}

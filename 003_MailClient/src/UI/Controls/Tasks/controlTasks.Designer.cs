namespace MailClient.UI.Controls.Tasks
{
    partial class controlTasks
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlTasks));
            this.menuStripNoDataLocationContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuStripContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuStripContextGroupHeader = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuStripFilterContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_NoData_NewTask = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Open = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Accepted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Declined = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Tentative = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Completed = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_InProgress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_SeparatorStatus = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Status = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status_NotStarted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status_InProgress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status_Completed = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status_Deferred = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Status_WaitingOnSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Due = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_CurrentSetting = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_CurrentSettingSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Reminder_NoReminder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_In30Minutes = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_In1Hour = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_In3Hours = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_Today = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_Tomorrow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_In3Days = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_InAWeek = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_InAMonth = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Reminder_In3Months = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Context_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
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
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_Properties = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Context_ShowAsICalendar = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_CollapseAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExpandAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
            this.menuItem_GroupHeader_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_PrintSelected = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_GroupHeader_ExportList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExportList_ExportToCSV = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_GroupHeader_ExportList_ExportToHTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Filterby = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_NotStarted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_InProgress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Completed = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Deferred = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_WaitingForSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_WithAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Recurrent = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_AssignedToSomebody = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_AssignedToNone = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Filter_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
            this.menuItem_Filter_Separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Filter_ShowCompleted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.openItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskSavedPopup = new MailClient.UI.Controls.ControlAnimatedPopUp();
            this.menuStripNoDataLocationContext.SuspendLayout();
            this.menuStripContext.SuspendLayout();
            this.menuStripContextGroupHeader.SuspendLayout();
            this.menuStripFilterContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripNoDataLocationContext
            // 
            this.menuStripNoDataLocationContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_NoData_NewTask});
            this.menuStripNoDataLocationContext.Name = "menuStripNoDataLocationContext";
            this.menuStripNoDataLocationContext.Size = new System.Drawing.Size(200, 48);
            this.menuStripNoDataLocationContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripNoDataLocationContext_Opening);
            // 
            // menuItem_NoData_NewTask
            // 
            this.menuItem_NoData_NewTask.Name = "menuItem_NoData_NewTask";
            resources.ApplyResources(this.menuItem_NoData_NewTask, "menuItem_NoData_NewTask");
            this.menuItem_NoData_NewTask.Click += new System.EventHandler(this.menuItem_NoData_NewTask_Click);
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
            this.menuItem_Context_Status,
            this.menuItem_Context_Due,
            this.menuItem_Context_Reminder,
            this.menuItem_Context_Tag,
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
            this.toolStripSeparator2,
            this.menuItem_Context_Properties,
            this.toolStripMenuItem1,
            this.menuItem_Context_ShowAsICalendar});
            this.menuStripContext.Name = "menuStripContext";
            this.menuStripContext.Size = new System.Drawing.Size(200, 48);
            this.menuStripContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
            // 
            // menuItem_Context_Open
            // 
            this.menuItem_Context_Open.Name = "menuItem_Context_Open";
            resources.ApplyResources(this.menuItem_Context_Open, "menuItem_Context_Open");
            this.menuItem_Context_Open.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.menuItem_Context_Open.Click += new System.EventHandler(this.menuItem_Context_Open_Click);
            // 
            // menuItem_Context_Separator1
            // 
            this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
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
            // 
            // menuItem_Context_Status
            // 
            this.menuItem_Context_Status.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Status_NotStarted,
            this.menuItem_Context_Status_InProgress,
            this.menuItem_Context_Status_Completed,
            this.menuItem_Context_Status_Deferred,
            this.menuItem_Context_Status_WaitingOnSomeoneElse});
            this.menuItem_Context_Status.Name = "menuItem_Context_Status";
            resources.ApplyResources(this.menuItem_Context_Status, "menuItem_Context_Status");
            // 
            // menuItem_Context_Status_NotStarted
            // 
            this.menuItem_Context_Status_NotStarted.Name = "menuItem_Context_Status_NotStarted";
            resources.ApplyResources(this.menuItem_Context_Status_NotStarted, "menuItem_Context_Status_NotStarted");
            this.menuItem_Context_Status_NotStarted.Click += new System.EventHandler(this.menuItem_Context_Status_NotStarted_Click);
            // 
            // menuItem_Context_Status_InProgress
            // 
            this.menuItem_Context_Status_InProgress.Name = "menuItem_Context_Status_InProgress";
            resources.ApplyResources(this.menuItem_Context_Status_InProgress, "menuItem_Context_Status_InProgress");
            this.menuItem_Context_Status_InProgress.Click += new System.EventHandler(this.menuItem_Context_Status_InProgress_Click);
            // 
            // menuItem_Context_Status_Completed
            // 
            this.menuItem_Context_Status_Completed.Name = "menuItem_Context_Status_Completed";
            resources.ApplyResources(this.menuItem_Context_Status_Completed, "menuItem_Context_Status_Completed");
            this.menuItem_Context_Status_Completed.Click += new System.EventHandler(this.menuItem_Context_Status_Completed_Click);
            // 
            // menuItem_Context_Status_Deferred
            // 
            this.menuItem_Context_Status_Deferred.Name = "menuItem_Context_Status_Deferred";
            resources.ApplyResources(this.menuItem_Context_Status_Deferred, "menuItem_Context_Status_Deferred");
            this.menuItem_Context_Status_Deferred.Click += new System.EventHandler(this.menuItem_Context_Status_Deferred_Click);
            // 
            // menuItem_Context_Status_WaitingOnSomeoneElse
            // 
            this.menuItem_Context_Status_WaitingOnSomeoneElse.Name = "menuItem_Context_Status_WaitingOnSomeoneElse";
            resources.ApplyResources(this.menuItem_Context_Status_WaitingOnSomeoneElse, "menuItem_Context_Status_WaitingOnSomeoneElse");
            this.menuItem_Context_Status_WaitingOnSomeoneElse.Click += new System.EventHandler(this.menuItem_Context_Status_WaitingOnSomeoneElse_Click);
            // 
            // menuItem_Context_Due
            // 
            this.menuItem_Context_Due.Name = "menuItem_Context_Due";
            resources.ApplyResources(this.menuItem_Context_Due, "menuItem_Context_Due");
            // 
            // menuItem_Context_Reminder
            // 
            this.menuItem_Context_Reminder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Context_Reminder_CurrentSetting,
            this.menuItem_Context_Reminder_CurrentSettingSeparator,
            this.menuItem_Context_Reminder_NoReminder,
            this.menuItem_Context_Reminder_In30Minutes,
            this.menuItem_Context_Reminder_In1Hour,
            this.menuItem_Context_Reminder_In3Hours,
            this.menuItem_Context_Reminder_Today,
            this.menuItem_Context_Reminder_Tomorrow,
            this.menuItem_Context_Reminder_In3Days,
            this.menuItem_Context_Reminder_InAWeek,
            this.menuItem_Context_Reminder_InAMonth,
            this.menuItem_Context_Reminder_In3Months});
            this.menuItem_Context_Reminder.Name = "menuItem_Context_Reminder";
            resources.ApplyResources(this.menuItem_Context_Reminder, "menuItem_Context_Reminder");
            this.menuItem_Context_Reminder.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuItem_Context_Reminder_DropDownItemClicked);
            this.menuItem_Context_Reminder.DropDownOpening += new System.EventHandler(this.menuItem_Context_Reminder_DropDownOpening);
            // 
            // menuItem_Context_Reminder_CurrentSetting
            // 
            this.menuItem_Context_Reminder_CurrentSetting.Name = "menuItem_Context_Reminder_CurrentSetting";
            resources.ApplyResources(this.menuItem_Context_Reminder_CurrentSetting, "menuItem_Context_Reminder_CurrentSetting");
            this.menuItem_Context_Reminder_CurrentSetting.Enabled = false;
            // 
            // menuItem_Context_Reminder_CurrentSettingSeparator
            // 
            this.menuItem_Context_Reminder_CurrentSettingSeparator.Name = "menuItem_Context_Reminder_CurrentSettingSeparator";
            // 
            // menuItem_Context_Reminder_NoReminder
            // 
            this.menuItem_Context_Reminder_NoReminder.Name = "menuItem_Context_Reminder_NoReminder";
            resources.ApplyResources(this.menuItem_Context_Reminder_NoReminder, "menuItem_Context_Reminder_NoReminder");
            // 
            // menuItem_Context_Reminder_In30Minutes
            // 
            this.menuItem_Context_Reminder_In30Minutes.Name = "menuItem_Context_Reminder_In30Minutes";
            resources.ApplyResources(this.menuItem_Context_Reminder_In30Minutes, "menuItem_Context_Reminder_In30Minutes");
            // 
            // menuItem_Context_Reminder_In1Hour
            // 
            this.menuItem_Context_Reminder_In1Hour.Name = "menuItem_Context_Reminder_In1Hour";
            resources.ApplyResources(this.menuItem_Context_Reminder_In1Hour, "menuItem_Context_Reminder_In1Hour");
            // 
            // menuItem_Context_Reminder_In3Hours
            // 
            this.menuItem_Context_Reminder_In3Hours.Name = "menuItem_Context_Reminder_In3Hours";
            resources.ApplyResources(this.menuItem_Context_Reminder_In3Hours, "menuItem_Context_Reminder_In3Hours");
            // 
            // menuItem_Context_Reminder_Today
            // 
            this.menuItem_Context_Reminder_Today.Name = "menuItem_Context_Reminder_Today";
            resources.ApplyResources(this.menuItem_Context_Reminder_Today, "menuItem_Context_Reminder_Today");
            // 
            // menuItem_Context_Reminder_Tomorrow
            // 
            this.menuItem_Context_Reminder_Tomorrow.Name = "menuItem_Context_Reminder_Tomorrow";
            resources.ApplyResources(this.menuItem_Context_Reminder_Tomorrow, "menuItem_Context_Reminder_Tomorrow");
            // 
            // menuItem_Context_Reminder_In3Days
            // 
            this.menuItem_Context_Reminder_In3Days.Name = "menuItem_Context_Reminder_In3Days";
            resources.ApplyResources(this.menuItem_Context_Reminder_In3Days, "menuItem_Context_Reminder_In3Days");
            // 
            // menuItem_Context_Reminder_InAWeek
            // 
            this.menuItem_Context_Reminder_InAWeek.Name = "menuItem_Context_Reminder_InAWeek";
            resources.ApplyResources(this.menuItem_Context_Reminder_InAWeek, "menuItem_Context_Reminder_InAWeek");
            // 
            // menuItem_Context_Reminder_InAMonth
            // 
            this.menuItem_Context_Reminder_InAMonth.Name = "menuItem_Context_Reminder_InAMonth";
            resources.ApplyResources(this.menuItem_Context_Reminder_InAMonth, "menuItem_Context_Reminder_InAMonth");
            // 
            // menuItem_Context_Reminder_In3Months
            // 
            this.menuItem_Context_Reminder_In3Months.Name = "menuItem_Context_Reminder_In3Months";
            resources.ApplyResources(this.menuItem_Context_Reminder_In3Months, "menuItem_Context_Reminder_In3Months");
            // 
            // menuItem_Context_Tag
            // 
            this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
            resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // menuItem_Context_Properties
            // 
            this.menuItem_Context_Properties.Name = "menuItem_Context_Properties";
            resources.ApplyResources(this.menuItem_Context_Properties, "menuItem_Context_Properties");
            this.menuItem_Context_Properties.Click += new System.EventHandler(this.menuItem_Context_Properties_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // menuItem_Context_ShowAsICalendar
            // 
            this.menuItem_Context_ShowAsICalendar.Name = "menuItem_Context_ShowAsICalendar";
            resources.ApplyResources(this.menuItem_Context_ShowAsICalendar, "menuItem_Context_ShowAsICalendar");
            this.menuItem_Context_ShowAsICalendar.Click += new System.EventHandler(this.menuItem_Context_ShowAsICalendar_Click);
            // 
            // menuStripContextGroupHeader
            // 
            this.menuStripContextGroupHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_GroupHeader_CollapseAll,
            this.menuItem_GroupHeader_ExpandAll,
            this.menuItem_GroupHeader_Separator1,
            this.menuItem_GroupHeader_Tag,
            this.menuItem_GroupHeader_Separator2,
            this.menuItem_GroupHeader_SaveAs,
            this.menuItem_GroupHeader_Delete,
            this.menuItem_GroupHeader_Separator3,
            this.menuItem_GroupHeader_MoveToFolder,
            this.menuItem_GroupHeader_Copy,
            this.menuItem_GroupHeader_Separator4,
            this.menuItem_GroupHeader_PrintSelected,
            this.menuItem_GroupHeader_Separator5,
            this.menuItem_GroupHeader_ExportList});
            this.menuStripContextGroupHeader.Name = "menuStripContextGroupHeader";
            this.menuStripContextGroupHeader.Size = new System.Drawing.Size(200, 48);
            this.menuStripContextGroupHeader.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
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
            // 
            // menuItem_GroupHeader_Tag
            // 
            this.menuItem_GroupHeader_Tag.Name = "menuItem_GroupHeader_Tag";
            resources.ApplyResources(this.menuItem_GroupHeader_Tag, "menuItem_GroupHeader_Tag");
            // 
            // menuItem_GroupHeader_Separator2
            // 
            this.menuItem_GroupHeader_Separator2.Name = "menuItem_GroupHeader_Separator2";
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
            // 
            // menuItem_GroupHeader_MoveToFolder
            // 
            this.menuItem_GroupHeader_MoveToFolder.Name = "menuItem_GroupHeader_MoveToFolder";
            resources.ApplyResources(this.menuItem_GroupHeader_MoveToFolder, "menuItem_GroupHeader_MoveToFolder");
            this.menuItem_GroupHeader_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);
            // 
            // menuItem_GroupHeader_Copy
            // 
            this.menuItem_GroupHeader_Copy.Name = "menuItem_GroupHeader_Copy";
            resources.ApplyResources(this.menuItem_GroupHeader_Copy, "menuItem_GroupHeader_Copy");
            this.menuItem_GroupHeader_Copy.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);
            // 
            // menuItem_GroupHeader_Separator4
            // 
            this.menuItem_GroupHeader_Separator4.Name = "menuItem_GroupHeader_Separator4";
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
            // 
            // menuItem_GroupHeader_ExportList
            // 
            this.menuItem_GroupHeader_ExportList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_GroupHeader_ExportList_ExportToCSV,
            this.menuItem_GroupHeader_ExportList_ExportToHTML});
            this.menuItem_GroupHeader_ExportList.Name = "menuItem_GroupHeader_ExportList";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList, "menuItem_GroupHeader_ExportList");
            // 
            // menuItem_GroupHeader_ExportList_ExportToCSV
            // 
            this.menuItem_GroupHeader_ExportList_ExportToCSV.Name = "menuItem_GroupHeader_ExportList_ExportToCSV";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportToCSV, "menuItem_GroupHeader_ExportList_ExportToCSV");
            this.menuItem_GroupHeader_ExportList_ExportToCSV.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToCSV_Click);
            // 
            // menuItem_GroupHeader_ExportList_ExportToHTML
            // 
            this.menuItem_GroupHeader_ExportList_ExportToHTML.Name = "menuItem_GroupHeader_ExportList_ExportToHTML";
            resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportToHTML, "menuItem_GroupHeader_ExportList_ExportToHTML");
            this.menuItem_GroupHeader_ExportList_ExportToHTML.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToHTML_Click);
            // 
            // menuStripFilterContext
            // 
            this.menuStripFilterContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Filter_Filterby,
            this.menuItem_Filter_Separator1,
            this.menuItem_Filter_NotStarted,
            this.menuItem_Filter_InProgress,
            this.menuItem_Filter_Completed,
            this.menuItem_Filter_Deferred,
            this.menuItem_Filter_WaitingForSomeoneElse,
            this.menuItem_Filter_Separator2,
            this.menuItem_Filter_WithAttachments,
            this.menuItem_Filter_Recurrent,
            this.menuItem_Filter_Separator3,
            this.menuItem_Filter_AssignedToSomebody,
            this.menuItem_Filter_AssignedToNone,
            this.menuItem_Filter_Separator4,
            this.menuItem_Filter_Tag,
            this.menuItem_Filter_Separator5,
            this.menuItem_Filter_ShowCompleted});
            this.menuStripFilterContext.Name = "menuStripFilterContext";
            this.menuStripFilterContext.Size = new System.Drawing.Size(200, 48);
            this.menuStripFilterContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripFilterContext_Opening);
            // 
            // menuItem_Filter_Filterby
            // 
            this.menuItem_Filter_Filterby.Name = "menuItem_Filter_Filterby";
            resources.ApplyResources(this.menuItem_Filter_Filterby, "menuItem_Filter_Filterby");
            this.menuItem_Filter_Filterby.Enabled = false;
            // 
            // menuItem_Filter_Separator1
            // 
            this.menuItem_Filter_Separator1.Name = "menuItem_Filter_Separator1";
            // 
            // menuItem_Filter_NotStarted
            // 
            this.menuItem_Filter_NotStarted.Name = "menuItem_Filter_NotStarted";
            resources.ApplyResources(this.menuItem_Filter_NotStarted, "menuItem_Filter_NotStarted");
            this.menuItem_Filter_NotStarted.Click += new System.EventHandler(this.menuItem_Filter_NotStarted_Click);
            // 
            // menuItem_Filter_InProgress
            // 
            this.menuItem_Filter_InProgress.Name = "menuItem_Filter_InProgress";
            resources.ApplyResources(this.menuItem_Filter_InProgress, "menuItem_Filter_InProgress");
            this.menuItem_Filter_InProgress.Click += new System.EventHandler(this.menuItem_Filter_InProgress_Click);
            // 
            // menuItem_Filter_Completed
            // 
            this.menuItem_Filter_Completed.Name = "menuItem_Filter_Completed";
            resources.ApplyResources(this.menuItem_Filter_Completed, "menuItem_Filter_Completed");
            this.menuItem_Filter_Completed.Click += new System.EventHandler(this.menuItem_Filter_Completed_Click);
            // 
            // menuItem_Filter_Deferred
            // 
            this.menuItem_Filter_Deferred.Name = "menuItem_Filter_Deferred";
            resources.ApplyResources(this.menuItem_Filter_Deferred, "menuItem_Filter_Deferred");
            this.menuItem_Filter_Deferred.Click += new System.EventHandler(this.menuItem_Filter_Deferred_Click);
            // 
            // menuItem_Filter_WaitingForSomeoneElse
            // 
            this.menuItem_Filter_WaitingForSomeoneElse.Name = "menuItem_Filter_WaitingForSomeoneElse";
            resources.ApplyResources(this.menuItem_Filter_WaitingForSomeoneElse, "menuItem_Filter_WaitingForSomeoneElse");
            this.menuItem_Filter_WaitingForSomeoneElse.Click += new System.EventHandler(this.menuItem_Filter_WaitingForSomeoneElse_Click);
            // 
            // menuItem_Filter_Separator2
            // 
            this.menuItem_Filter_Separator2.Name = "menuItem_Filter_Separator2";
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
            // menuItem_Filter_Separator3
            // 
            this.menuItem_Filter_Separator3.Name = "menuItem_Filter_Separator3";
            // 
            // menuItem_Filter_AssignedToSomebody
            // 
            this.menuItem_Filter_AssignedToSomebody.Name = "menuItem_Filter_AssignedToSomebody";
            resources.ApplyResources(this.menuItem_Filter_AssignedToSomebody, "menuItem_Filter_AssignedToSomebody");
            this.menuItem_Filter_AssignedToSomebody.Click += new System.EventHandler(this.menuItem_Filter_AssignedToSomebody_Click);
            // 
            // menuItem_Filter_AssignedToNone
            // 
            this.menuItem_Filter_AssignedToNone.Name = "menuItem_Filter_AssignedToNone";
            resources.ApplyResources(this.menuItem_Filter_AssignedToNone, "menuItem_Filter_AssignedToNone");
            this.menuItem_Filter_AssignedToNone.Click += new System.EventHandler(this.menuItem_Filter_AssignedToNone_Click);
            // 
            // menuItem_Filter_Separator4
            // 
            this.menuItem_Filter_Separator4.Name = "menuItem_Filter_Separator4";
            // 
            // menuItem_Filter_Tag
            // 
            this.menuItem_Filter_Tag.Name = "menuItem_Filter_Tag";
            resources.ApplyResources(this.menuItem_Filter_Tag, "menuItem_Filter_Tag");
            this.menuItem_Filter_Tag.ParentItemType = MailClient.Storage.Application.ItemType.Task;
            this.menuItem_Filter_Tag.ShowCategoryTreeOnFirstUse = false;
            this.menuItem_Filter_Tag.CategoryNamesChanged += new System.EventHandler(this.menuItem_Filter_Tag_CategoriesChanged);
            this.menuItem_Filter_Tag.Click += new System.EventHandler(this.menuItem_Filter_Tag_Click);
            // 
            // menuItem_Filter_Separator5
            // 
            this.menuItem_Filter_Separator5.Name = "menuItem_Filter_Separator5";
            // 
            // menuItem_Filter_ShowCompleted
            // 
            this.menuItem_Filter_ShowCompleted.Name = "menuItem_Filter_ShowCompleted";
            resources.ApplyResources(this.menuItem_Filter_ShowCompleted, "menuItem_Filter_ShowCompleted");
            this.menuItem_Filter_ShowCompleted.Click += new System.EventHandler(this.menuItem_Filter_ShowCompleted_Click);
            // 
            // openItemsToolStripMenuItem
            // 
            this.openItemsToolStripMenuItem.Name = "openItemsToolStripMenuItem";
            resources.ApplyResources(this.openItemsToolStripMenuItem, "openItemsToolStripMenuItem");
            // 
            // taskSavedPopup
            // 
            this.taskSavedPopup.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.taskSavedPopup.Location = new System.Drawing.Point(100, 300);
            this.taskSavedPopup.Name = "taskSavedPopup";
            this.taskSavedPopup.Size = new System.Drawing.Size(200, 40);
            this.taskSavedPopup.Visible = false;
            // 
            // controlTasks
            // 
            this.AllowDrop = true;
            this.ContextMenuStrip = this.menuStripContext;
            this.Controls.Add(this.taskSavedPopup);
            this.FilterContextMenuStrip = this.menuStripFilterContext;
            this.GroupHeaderContextMenuStrip = this.menuStripContextGroupHeader;
            this.Name = "controlTasks";
            this.NoDataContextMenuStrip = this.menuStripNoDataLocationContext;
            this.Size = new System.Drawing.Size(400, 400);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.controlTasks_DragDrop);
            this.Controls.SetChildIndex(this.taskSavedPopup, 0);
            this.menuStripNoDataLocationContext.ResumeLayout(false);
            this.menuStripContext.ResumeLayout(false);
            this.menuStripContextGroupHeader.ResumeLayout(false);
            this.menuStripFilterContext.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

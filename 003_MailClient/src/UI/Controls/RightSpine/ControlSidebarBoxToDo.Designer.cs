using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Rules;
using MailClient.UI.Controls.TextBox;

namespace MailClient.UI.Controls.RightSpine;

partial class ControlSidebarBoxToDo
{
	/// <summary>
	/// Creates the list, its search bar and its menus (texts from the resources).
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		var resources = new ComponentResourceManager(typeof(ControlSidebarBoxToDo));
		this.contextMenuOptions = new ContextMenuStripEx(this.components);
		this.menuStripContext = new ContextMenuStripEx(this.components);
		this.menuStripContextNoSelectedItem = new ContextMenuStripEx(this.components);
		this.menuItem_Options_ShowFlaggedMails = new ToolStripMenuItemEx();
		this.menuItem_Options_ShowTasks = new ToolStripMenuItemEx();
		this.menuItem_Options_ShowUpcomingEvents = new ToolStripMenuItemEx();
		this.menuItem_Options_ShowUpcomingBirthdays = new ToolStripMenuItemEx();
		this.menuItem_Options_Separator2 = new ToolStripSeparator();
		this.menuItem_Options_ShowGroups = new ToolStripMenuItemEx();
		this.menuItem_Options_Separator3 = new ToolStripSeparator();
		this.menuItem_Options_ChooseFolders = new ToolStripMenuItemEx();
		this.menuItem_Options_Separator4 = new ToolStripSeparator();
		this.menuItem_Options_TaskDueDate = new ToolStripMenuItemEx();
		this.menuItem_Options_TaskDueDate_Today = new ToolStripMenuItemEx();
		this.menuItem_Options_TaskDueDate_Tomorrow = new ToolStripMenuItemEx();
		this.menuItem_Options_TaskDueDate_Someday = new ToolStripMenuItemEx();
		this.menuItem_Context_Open = new ToolStripMenuItemEx();
		this.menuItem_Context_SaveAs = new ToolStripMenuItemEx();
		this.menuItem_Context_Print = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator1 = new ToolStripSeparator();
		this.menuItem_Context_Reply = new ToolStripMenuItemEx();
		this.menuItem_Context_ReplyAll = new ToolStripMenuItemEx();
		this.menuItem_Context_Forward = new ToolStripMenuItemEx();
		this.menuItem_Context_Forward1 = new ToolStripMenuItemEx();
		this.menuItem_Context_ForwardAsAttachment = new ToolStripMenuItemEx();
		this.menuItem_Context_ForwardAsOriginal = new ToolStripMenuItemEx();
		this.menuItem_Context_Resend = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator2 = new ToolStripSeparator();
		this.menuItem_Context_EditNote = new ToolStripMenuItemEx();
		this.menuItem_Context_Flag = new ToolStripMenuItemEx();
		this.menuItem_Context_MarkAsRead = new ToolStripMenuItemEx();
		this.menuItem_Context_MarkAsUnread = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_LaterToday = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_Tomorrow = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_LaterThisWeek = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_ThisWeekend = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_NextWeek = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_Separator1 = new ToolStripSeparator();
		this.menuItem_Context_Snooze_PickDateAndTime = new ToolStripMenuItemEx();
		this.menuItem_Context_Snooze_Separator2 = new ToolStripSeparator();
		this.menuItem_Context_Snooze_Unsnooze = new ToolStripMenuItemEx();
		this.menuItem_Context_Status = new ToolStripMenuItemEx();
		this.menuItem_Context_Status_NotStarted = new ToolStripMenuItemEx();
		this.menuItem_Context_Status_InProgress = new ToolStripMenuItemEx();
		this.menuItem_Context_Status_Completed = new ToolStripMenuItemEx();
		this.menuItem_Context_Status_WaitingOnSomeoneElse = new ToolStripMenuItemEx();
		this.menuItem_Context_Status_Deferred = new ToolStripMenuItemEx();
		this.menuItem_Context_Accepted = new ToolStripMenuItemEx();
		this.menuItem_Context_Declined = new ToolStripMenuItemEx();
		this.menuItem_Context_Tentative = new ToolStripMenuItemEx();
		this.menuItem_Context_Completed = new ToolStripMenuItemEx();
		this.menuItem_Context_InProgress = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator3 = new ToolStripSeparator();
		this.menuItem_Context_Reminder = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_CurrentSetting = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_CurrentSettingSeparator = new ToolStripSeparator();
		this.menuItem_Context_Reminder_NoReminder = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_In30Minutes = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_In1Hour = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_In3Hours = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_Today = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_Tomorrow = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_In3Days = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_InAWeek = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_InAMonth = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_In3Months = new ToolStripMenuItemEx();
		this.menuItem_Context_Reminder_Due = new ToolStripMenuItemEx();
		this.menuItem_Context_EventReminder = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator4 = new ToolStripSeparator();
		this.menuItem_Context_CreateMeetingFromMessage = new ToolStripMenuItemEx();
		this.menuItem_Context_CreateTaskFromMessage = new ToolStripMenuItemEx();
		this.menuItem_Context_CreateRuleFromMessage = new RuleFromMessageToolStripItem();
		this.menuItem_Context_Separator5 = new ToolStripSeparator();
		this.menuItem_Context_MoveToFolder = new ToolStripMenuItemEx();
		this.menuItem_Context_CopyToFolder = new ToolStripMenuItemEx();
		this.menuItem_Context_MoveToArchive = new ToolStripMenuItemEx();
		this.menuItem_Context_MoveToJunk = new ToolStripMenuItemEx();
		this.menuItem_Context_MoveToJunk_MoveToJunk = new ToolStripMenuItemEx();
		this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail = new ToolStripMenuItemEx();
		this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator6 = new ToolStripSeparator();
		this.menuItem_Context_Delete = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator7 = new ToolStripSeparator();
		this.menuItem_Context_Tag = new ToolStripCategorize();
		this.menuItem_Context_Separator8 = new ToolStripSeparator();
		this.menuItem_Context_ShowMailHeader = new ToolStripMenuItemEx();
		this.menuItem_Context_ShowMailSource = new ToolStripMenuItemEx();
		this.menuItem_Context_Separator9 = new ToolStripSeparator();
		this.menuItem_Context_SelectAll = new ToolStripMenuItemEx();
		this.menuItem_Context_ExpandAll = new ToolStripMenuItemEx();
		this.menuItem_Context_CollapseAll = new ToolStripMenuItemEx();
		this.menuItem_Context_NoSelectedItem_NewTask = new ToolStripMenuItemEx();
		this.menuItem_Context_NoSelectedItem_SelectAll = new ToolStripMenuItemEx();
		this.controlDataGrid = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
		this.controlSidebarSearch = new ControlSearchTextBox();
		this.controlToolbar = new ControlToolbar();
		this.contextMenuOptions.SuspendLayout();
		this.menuStripContext.SuspendLayout();
		this.menuStripContextNoSelectedItem.SuspendLayout();
		this.controlToolbar.SuspendLayout();
		this.SuspendLayout();
		//
		// contextMenuOptions
		//
		this.contextMenuOptions.Items.AddRange(new ToolStripItem[] { this.menuItem_Options_ShowFlaggedMails, this.menuItem_Options_ShowTasks, this.menuItem_Options_ShowUpcomingEvents, this.menuItem_Options_ShowUpcomingBirthdays, this.menuItem_Options_Separator2, this.menuItem_Options_ShowGroups, this.menuItem_Options_Separator3, this.menuItem_Options_ChooseFolders, this.menuItem_Options_Separator4, this.menuItem_Options_TaskDueDate });
		this.contextMenuOptions.Name = "contextMenuOptions";
		this.contextMenuOptions.Opening += new CancelEventHandler(this.contextMenuOptions_Opening);
		//
		// menuStripContext
		//
		this.menuStripContext.Items.AddRange(new ToolStripItem[] { this.menuItem_Context_Open, this.menuItem_Context_SaveAs, this.menuItem_Context_Print, this.menuItem_Context_Separator1, this.menuItem_Context_Reply, this.menuItem_Context_ReplyAll, this.menuItem_Context_Forward, this.menuItem_Context_Resend, this.menuItem_Context_Separator2, this.menuItem_Context_EditNote, this.menuItem_Context_Flag, this.menuItem_Context_MarkAsRead, this.menuItem_Context_MarkAsUnread, this.menuItem_Context_Snooze, this.menuItem_Context_Status, this.menuItem_Context_Accepted, this.menuItem_Context_Declined, this.menuItem_Context_Tentative, this.menuItem_Context_Completed, this.menuItem_Context_InProgress, this.menuItem_Context_Separator3, this.menuItem_Context_Reminder, this.menuItem_Context_Reminder_Due, this.menuItem_Context_EventReminder, this.menuItem_Context_Separator4, this.menuItem_Context_CreateMeetingFromMessage, this.menuItem_Context_CreateTaskFromMessage, this.menuItem_Context_CreateRuleFromMessage, this.menuItem_Context_Separator5, this.menuItem_Context_MoveToFolder, this.menuItem_Context_CopyToFolder, this.menuItem_Context_MoveToArchive, this.menuItem_Context_MoveToJunk, this.menuItem_Context_Separator6, this.menuItem_Context_Delete, this.menuItem_Context_Separator7, this.menuItem_Context_Tag, this.menuItem_Context_Separator8, this.menuItem_Context_ShowMailHeader, this.menuItem_Context_ShowMailSource, this.menuItem_Context_Separator9, this.menuItem_Context_SelectAll, this.menuItem_Context_ExpandAll, this.menuItem_Context_CollapseAll });
		this.menuStripContext.Name = "menuStripContext";
		this.menuStripContext.Opening += new CancelEventHandler(this.menuStripContext_Opening);
		//
		// menuStripContextNoSelectedItem
		//
		this.menuStripContextNoSelectedItem.Items.AddRange(new ToolStripItem[] { this.menuItem_Context_NoSelectedItem_NewTask, this.menuItem_Context_NoSelectedItem_SelectAll });
		this.menuStripContextNoSelectedItem.Name = "menuStripContextNoSelectedItem";
		this.menuStripContextNoSelectedItem.Opening += new CancelEventHandler(this.MenuStripContextNoSelectedItem_Opening);
		//
		// menuItem_Options_ShowFlaggedMails
		//
		this.menuItem_Options_ShowFlaggedMails.Name = "menuItem_Options_ShowFlaggedMails";
		resources.ApplyResources(this.menuItem_Options_ShowFlaggedMails, "menuItem_Options_ShowFlaggedMails");
		this.menuItem_Options_ShowFlaggedMails.Click += new System.EventHandler(this.showFlaggedMailsToolStripMenuItem_Click);
		//
		// menuItem_Options_ShowTasks
		//
		this.menuItem_Options_ShowTasks.Name = "menuItem_Options_ShowTasks";
		resources.ApplyResources(this.menuItem_Options_ShowTasks, "menuItem_Options_ShowTasks");
		this.menuItem_Options_ShowTasks.Click += new System.EventHandler(this.showTasksToolStripMenuItem_Click);
		this.menuItem_Options_ShowTasks.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.showUpcomingTasksToolStripMenuItem_DropDownItemClicked);
		//
		// menuItem_Options_ShowUpcomingEvents
		//
		this.menuItem_Options_ShowUpcomingEvents.Name = "menuItem_Options_ShowUpcomingEvents";
		resources.ApplyResources(this.menuItem_Options_ShowUpcomingEvents, "menuItem_Options_ShowUpcomingEvents");
		this.menuItem_Options_ShowUpcomingEvents.Click += new System.EventHandler(this.showUpcomingEventsToolStripMenuItem_Click);
		this.menuItem_Options_ShowUpcomingEvents.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.showUpcomingEventsToolStripMenuItem_DropDownItemClicked);
		//
		// menuItem_Options_ShowUpcomingBirthdays
		//
		this.menuItem_Options_ShowUpcomingBirthdays.Name = "menuItem_Options_ShowUpcomingBirthdays";
		resources.ApplyResources(this.menuItem_Options_ShowUpcomingBirthdays, "menuItem_Options_ShowUpcomingBirthdays");
		this.menuItem_Options_ShowUpcomingBirthdays.Click += new System.EventHandler(this.showUpcomingBirthdaysToolStripMenuItem_Click);
		this.menuItem_Options_ShowUpcomingBirthdays.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.showUpcomingBirthdaysToolStripMenuItem_DropDownItemClicked);
		//
		// menuItem_Options_Separator2
		//
		this.menuItem_Options_Separator2.Name = "menuItem_Options_Separator2";
		//
		// menuItem_Options_ShowGroups
		//
		this.menuItem_Options_ShowGroups.Name = "menuItem_Options_ShowGroups";
		resources.ApplyResources(this.menuItem_Options_ShowGroups, "menuItem_Options_ShowGroups");
		this.menuItem_Options_ShowGroups.Click += new System.EventHandler(this.menuItem_Options_ShowGroups_Click);
		//
		// menuItem_Options_Separator3
		//
		this.menuItem_Options_Separator3.Name = "menuItem_Options_Separator3";
		//
		// menuItem_Options_ChooseFolders
		//
		this.menuItem_Options_ChooseFolders.Name = "menuItem_Options_ChooseFolders";
		resources.ApplyResources(this.menuItem_Options_ChooseFolders, "menuItem_Options_ChooseFolders");
		this.menuItem_Options_ChooseFolders.Click += new System.EventHandler(this.chooseFoldersToolStripMenuItem_Click);
		//
		// menuItem_Options_Separator4
		//
		this.menuItem_Options_Separator4.Name = "menuItem_Options_Separator4";
		//
		// menuItem_Options_TaskDueDate
		//
		this.menuItem_Options_TaskDueDate.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Options_TaskDueDate_Today, this.menuItem_Options_TaskDueDate_Tomorrow, this.menuItem_Options_TaskDueDate_Someday });
		this.menuItem_Options_TaskDueDate.Name = "menuItem_Options_TaskDueDate";
		resources.ApplyResources(this.menuItem_Options_TaskDueDate, "menuItem_Options_TaskDueDate");
		//
		// menuItem_Options_TaskDueDate_Today
		//
		this.menuItem_Options_TaskDueDate_Today.Name = "menuItem_Options_TaskDueDate_Today";
		resources.ApplyResources(this.menuItem_Options_TaskDueDate_Today, "menuItem_Options_TaskDueDate_Today");
		this.menuItem_Options_TaskDueDate_Today.Click += new System.EventHandler(this.menuItem_Options_TaskDueDate_Today_Click);
		//
		// menuItem_Options_TaskDueDate_Tomorrow
		//
		this.menuItem_Options_TaskDueDate_Tomorrow.Name = "menuItem_Options_TaskDueDate_Tomorrow";
		resources.ApplyResources(this.menuItem_Options_TaskDueDate_Tomorrow, "menuItem_Options_TaskDueDate_Tomorrow");
		this.menuItem_Options_TaskDueDate_Tomorrow.Click += new System.EventHandler(this.menuItem_Options_TaskDueDate_Tomorrow_Click);
		//
		// menuItem_Options_TaskDueDate_Someday
		//
		this.menuItem_Options_TaskDueDate_Someday.Name = "menuItem_Options_TaskDueDate_Someday";
		resources.ApplyResources(this.menuItem_Options_TaskDueDate_Someday, "menuItem_Options_TaskDueDate_Someday");
		this.menuItem_Options_TaskDueDate_Someday.Click += new System.EventHandler(this.menuItem_Options_TaskDueDate_Someday_Click);
		//
		// menuItem_Context_Open
		//
		this.menuItem_Context_Open.Name = "menuItem_Context_Open";
		resources.ApplyResources(this.menuItem_Context_Open, "menuItem_Context_Open");
		this.menuItem_Context_Open.Click += new System.EventHandler(this.menuItem_Context_Open_Click);
		//
		// menuItem_Context_SaveAs
		//
		this.menuItem_Context_SaveAs.Name = "menuItem_Context_SaveAs";
		resources.ApplyResources(this.menuItem_Context_SaveAs, "menuItem_Context_SaveAs");
		this.menuItem_Context_SaveAs.Click += new System.EventHandler(this.menuItem_Context_SaveAs_Click);
		//
		// menuItem_Context_Print
		//
		this.menuItem_Context_Print.Name = "menuItem_Context_Print";
		resources.ApplyResources(this.menuItem_Context_Print, "menuItem_Context_Print");
		this.menuItem_Context_Print.Click += new System.EventHandler(this.menuItem_Context_Print_Click);
		//
		// menuItem_Context_Separator1
		//
		this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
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
		this.menuItem_Context_Forward.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_Forward1, this.menuItem_Context_ForwardAsAttachment, this.menuItem_Context_ForwardAsOriginal });
		this.menuItem_Context_Forward.Name = "menuItem_Context_Forward";
		resources.ApplyResources(this.menuItem_Context_Forward, "menuItem_Context_Forward");
		this.menuItem_Context_Forward.Click += new System.EventHandler(this.menuItem_Context_Forward_Click);
		//
		// menuItem_Context_Forward1
		//
		this.menuItem_Context_Forward1.Name = "menuItem_Context_Forward1";
		resources.ApplyResources(this.menuItem_Context_Forward1, "menuItem_Context_Forward1");
		this.menuItem_Context_Forward1.Click += new System.EventHandler(this.menuItem_Context_ForwardAppended_Click);
		//
		// menuItem_Context_ForwardAsAttachment
		//
		this.menuItem_Context_ForwardAsAttachment.Name = "menuItem_Context_ForwardAsAttachment";
		resources.ApplyResources(this.menuItem_Context_ForwardAsAttachment, "menuItem_Context_ForwardAsAttachment");
		this.menuItem_Context_ForwardAsAttachment.Click += new System.EventHandler(this.menuItem_Context_ForwardAsAttachment_Click);
		//
		// menuItem_Context_ForwardAsOriginal
		//
		this.menuItem_Context_ForwardAsOriginal.Name = "menuItem_Context_ForwardAsOriginal";
		resources.ApplyResources(this.menuItem_Context_ForwardAsOriginal, "menuItem_Context_ForwardAsOriginal");
		this.menuItem_Context_ForwardAsOriginal.Click += new System.EventHandler(this.menuItem_Context_ForwardAsOriginal_Click);
		//
		// menuItem_Context_Resend
		//
		this.menuItem_Context_Resend.Name = "menuItem_Context_Resend";
		resources.ApplyResources(this.menuItem_Context_Resend, "menuItem_Context_Resend");
		this.menuItem_Context_Resend.Click += new System.EventHandler(this.menuItem_Context_Resend_Click);
		//
		// menuItem_Context_Separator2
		//
		this.menuItem_Context_Separator2.Name = "menuItem_Context_Separator2";
		//
		// menuItem_Context_EditNote
		//
		this.menuItem_Context_EditNote.Name = "menuItem_Context_EditNote";
		resources.ApplyResources(this.menuItem_Context_EditNote, "menuItem_Context_EditNote");
		this.menuItem_Context_EditNote.Click += new System.EventHandler(this.menuItem_Context_EditNote_Click);
		//
		// menuItem_Context_Flag
		//
		this.menuItem_Context_Flag.Name = "menuItem_Context_Flag";
		resources.ApplyResources(this.menuItem_Context_Flag, "menuItem_Context_Flag");
		this.menuItem_Context_Flag.Click += new System.EventHandler(this.menuItem_Context_Flag_Click);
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
		// menuItem_Context_Snooze
		//
		this.menuItem_Context_Snooze.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_Snooze_LaterToday, this.menuItem_Context_Snooze_Tomorrow, this.menuItem_Context_Snooze_LaterThisWeek, this.menuItem_Context_Snooze_ThisWeekend, this.menuItem_Context_Snooze_NextWeek, this.menuItem_Context_Snooze_Separator1, this.menuItem_Context_Snooze_PickDateAndTime, this.menuItem_Context_Snooze_Separator2, this.menuItem_Context_Snooze_Unsnooze });
		this.menuItem_Context_Snooze.Name = "menuItem_Context_Snooze";
		resources.ApplyResources(this.menuItem_Context_Snooze, "menuItem_Context_Snooze");
		this.menuItem_Context_Snooze.DropDownOpening += new System.EventHandler(this.menuItem_Context_Snooze_DropDownOpening);
		//
		// menuItem_Context_Snooze_LaterToday
		//
		this.menuItem_Context_Snooze_LaterToday.Name = "menuItem_Context_Snooze_LaterToday";
		resources.ApplyResources(this.menuItem_Context_Snooze_LaterToday, "menuItem_Context_Snooze_LaterToday");
		this.menuItem_Context_Snooze_LaterToday.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Snooze_Tomorrow
		//
		this.menuItem_Context_Snooze_Tomorrow.Name = "menuItem_Context_Snooze_Tomorrow";
		resources.ApplyResources(this.menuItem_Context_Snooze_Tomorrow, "menuItem_Context_Snooze_Tomorrow");
		this.menuItem_Context_Snooze_Tomorrow.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Snooze_LaterThisWeek
		//
		this.menuItem_Context_Snooze_LaterThisWeek.Name = "menuItem_Context_Snooze_LaterThisWeek";
		resources.ApplyResources(this.menuItem_Context_Snooze_LaterThisWeek, "menuItem_Context_Snooze_LaterThisWeek");
		this.menuItem_Context_Snooze_LaterThisWeek.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Snooze_ThisWeekend
		//
		this.menuItem_Context_Snooze_ThisWeekend.Name = "menuItem_Context_Snooze_ThisWeekend";
		resources.ApplyResources(this.menuItem_Context_Snooze_ThisWeekend, "menuItem_Context_Snooze_ThisWeekend");
		this.menuItem_Context_Snooze_ThisWeekend.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Snooze_NextWeek
		//
		this.menuItem_Context_Snooze_NextWeek.Name = "menuItem_Context_Snooze_NextWeek";
		resources.ApplyResources(this.menuItem_Context_Snooze_NextWeek, "menuItem_Context_Snooze_NextWeek");
		this.menuItem_Context_Snooze_NextWeek.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Snooze_Separator1
		//
		this.menuItem_Context_Snooze_Separator1.Name = "menuItem_Context_Snooze_Separator1";
		//
		// menuItem_Context_Snooze_PickDateAndTime
		//
		this.menuItem_Context_Snooze_PickDateAndTime.Name = "menuItem_Context_Snooze_PickDateAndTime";
		resources.ApplyResources(this.menuItem_Context_Snooze_PickDateAndTime, "menuItem_Context_Snooze_PickDateAndTime");
		this.menuItem_Context_Snooze_PickDateAndTime.Click += new System.EventHandler(this.menuItem_Context_Snooze_PickDateAndTime_Click);
		//
		// menuItem_Context_Snooze_Separator2
		//
		this.menuItem_Context_Snooze_Separator2.Name = "menuItem_Context_Snooze_Separator2";
		//
		// menuItem_Context_Snooze_Unsnooze
		//
		this.menuItem_Context_Snooze_Unsnooze.Name = "menuItem_Context_Snooze_Unsnooze";
		resources.ApplyResources(this.menuItem_Context_Snooze_Unsnooze, "menuItem_Context_Snooze_Unsnooze");
		this.menuItem_Context_Snooze_Unsnooze.Click += new System.EventHandler(this.menuItem_Context_Snooze_Option_Click);
		//
		// menuItem_Context_Status
		//
		this.menuItem_Context_Status.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_Status_NotStarted, this.menuItem_Context_Status_InProgress, this.menuItem_Context_Status_Completed, this.menuItem_Context_Status_WaitingOnSomeoneElse, this.menuItem_Context_Status_Deferred });
		this.menuItem_Context_Status.Name = "menuItem_Context_Status";
		resources.ApplyResources(this.menuItem_Context_Status, "menuItem_Context_Status");
		this.menuItem_Context_Status.DropDownOpening += new System.EventHandler(this.menuItem_Context_Status_DropDownOpening);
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
		// menuItem_Context_Status_WaitingOnSomeoneElse
		//
		this.menuItem_Context_Status_WaitingOnSomeoneElse.Name = "menuItem_Context_Status_WaitingOnSomeoneElse";
		resources.ApplyResources(this.menuItem_Context_Status_WaitingOnSomeoneElse, "menuItem_Context_Status_WaitingOnSomeoneElse");
		this.menuItem_Context_Status_WaitingOnSomeoneElse.Click += new System.EventHandler(this.menuItem_Context_Status_WaitingOnSomeoneElse_Click);
		//
		// menuItem_Context_Status_Deferred
		//
		this.menuItem_Context_Status_Deferred.Name = "menuItem_Context_Status_Deferred";
		resources.ApplyResources(this.menuItem_Context_Status_Deferred, "menuItem_Context_Status_Deferred");
		this.menuItem_Context_Status_Deferred.Click += new System.EventHandler(this.menuItem_Context_Status_Deferred_Click);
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
		// menuItem_Context_Separator3
		//
		this.menuItem_Context_Separator3.Name = "menuItem_Context_Separator3";
		//
		// menuItem_Context_Reminder
		//
		this.menuItem_Context_Reminder.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_Reminder_CurrentSetting, this.menuItem_Context_Reminder_CurrentSettingSeparator, this.menuItem_Context_Reminder_NoReminder, this.menuItem_Context_Reminder_In30Minutes, this.menuItem_Context_Reminder_In1Hour, this.menuItem_Context_Reminder_In3Hours, this.menuItem_Context_Reminder_Today, this.menuItem_Context_Reminder_Tomorrow, this.menuItem_Context_Reminder_In3Days, this.menuItem_Context_Reminder_InAWeek, this.menuItem_Context_Reminder_InAMonth, this.menuItem_Context_Reminder_In3Months });
		this.menuItem_Context_Reminder.Name = "menuItem_Context_Reminder";
		resources.ApplyResources(this.menuItem_Context_Reminder, "menuItem_Context_Reminder");
		this.menuItem_Context_Reminder.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.MenuItem_Context_Reminder_DropDownItemClicked);
		this.menuItem_Context_Reminder.DropDownOpening += new System.EventHandler(this.menuItem_Context_Reminder_DropDownOpening);
		//
		// menuItem_Context_Reminder_CurrentSetting
		//
		this.menuItem_Context_Reminder_CurrentSetting.Name = "menuItem_Context_Reminder_CurrentSetting";
		resources.ApplyResources(this.menuItem_Context_Reminder_CurrentSetting, "menuItem_Context_Reminder_CurrentSetting");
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
		// menuItem_Context_Reminder_Due
		//
		this.menuItem_Context_Reminder_Due.Name = "menuItem_Context_Reminder_Due";
		resources.ApplyResources(this.menuItem_Context_Reminder_Due, "menuItem_Context_Reminder_Due");
		//
		// menuItem_Context_EventReminder
		//
		this.menuItem_Context_EventReminder.Name = "menuItem_Context_EventReminder";
		resources.ApplyResources(this.menuItem_Context_EventReminder, "menuItem_Context_EventReminder");
		this.menuItem_Context_EventReminder.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.menuItem_Context_EventReminder_DropDownItemClicked);
		//
		// menuItem_Context_Separator4
		//
		this.menuItem_Context_Separator4.Name = "menuItem_Context_Separator4";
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
		this.menuItem_Context_CreateRuleFromMessage.Name = "menuItem_Context_CreateRuleFromMessage";
		resources.ApplyResources(this.menuItem_Context_CreateRuleFromMessage, "menuItem_Context_CreateRuleFromMessage");
		//
		// menuItem_Context_Separator5
		//
		this.menuItem_Context_Separator5.Name = "menuItem_Context_Separator5";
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
		// menuItem_Context_MoveToArchive
		//
		this.menuItem_Context_MoveToArchive.Name = "menuItem_Context_MoveToArchive";
		resources.ApplyResources(this.menuItem_Context_MoveToArchive, "menuItem_Context_MoveToArchive");
		this.menuItem_Context_MoveToArchive.Click += new System.EventHandler(this.menuItem_Context_MoveToArchive_Click);
		//
		// menuItem_Context_MoveToJunk
		//
		this.menuItem_Context_MoveToJunk.DropDownItems.AddRange(new ToolStripItem[] { this.menuItem_Context_MoveToJunk_MoveToJunk, this.menuItem_Context_MoveToJunk_MoveAndBlacklistEmail, this.menuItem_Context_MoveToJunk_MoveAndBlacklistDomain });
		this.menuItem_Context_MoveToJunk.Name = "menuItem_Context_MoveToJunk";
		resources.ApplyResources(this.menuItem_Context_MoveToJunk, "menuItem_Context_MoveToJunk");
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
		// menuItem_Context_Separator6
		//
		this.menuItem_Context_Separator6.Name = "menuItem_Context_Separator6";
		//
		// menuItem_Context_Delete
		//
		this.menuItem_Context_Delete.Name = "menuItem_Context_Delete";
		resources.ApplyResources(this.menuItem_Context_Delete, "menuItem_Context_Delete");
		this.menuItem_Context_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);
		//
		// menuItem_Context_Separator7
		//
		this.menuItem_Context_Separator7.Name = "menuItem_Context_Separator7";
		//
		// menuItem_Context_Tag
		//
		this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
		resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
		//
		// menuItem_Context_Separator8
		//
		this.menuItem_Context_Separator8.Name = "menuItem_Context_Separator8";
		//
		// menuItem_Context_ShowMailHeader
		//
		this.menuItem_Context_ShowMailHeader.Name = "menuItem_Context_ShowMailHeader";
		resources.ApplyResources(this.menuItem_Context_ShowMailHeader, "menuItem_Context_ShowMailHeader");
		this.menuItem_Context_ShowMailHeader.Click += new System.EventHandler(this.menuItem_Context_ShowMailHeader_Click);
		//
		// menuItem_Context_ShowMailSource
		//
		this.menuItem_Context_ShowMailSource.Name = "menuItem_Context_ShowMailSource";
		resources.ApplyResources(this.menuItem_Context_ShowMailSource, "menuItem_Context_ShowMailSource");
		this.menuItem_Context_ShowMailSource.Click += new System.EventHandler(this.menuItem_Context_ShowMailSource_Click);
		//
		// menuItem_Context_Separator9
		//
		this.menuItem_Context_Separator9.Name = "menuItem_Context_Separator9";
		//
		// menuItem_Context_SelectAll
		//
		this.menuItem_Context_SelectAll.Name = "menuItem_Context_SelectAll";
		resources.ApplyResources(this.menuItem_Context_SelectAll, "menuItem_Context_SelectAll");
		this.menuItem_Context_SelectAll.Click += new System.EventHandler(this.menuItem_Context_SelectAll_Click);
		//
		// menuItem_Context_ExpandAll
		//
		this.menuItem_Context_ExpandAll.Name = "menuItem_Context_ExpandAll";
		resources.ApplyResources(this.menuItem_Context_ExpandAll, "menuItem_Context_ExpandAll");
		this.menuItem_Context_ExpandAll.Click += new System.EventHandler(this.menuItem_Context_ExpandAll_Click);
		//
		// menuItem_Context_CollapseAll
		//
		this.menuItem_Context_CollapseAll.Name = "menuItem_Context_CollapseAll";
		resources.ApplyResources(this.menuItem_Context_CollapseAll, "menuItem_Context_CollapseAll");
		this.menuItem_Context_CollapseAll.Click += new System.EventHandler(this.menuItem_Context_CollapseAll_Click);
		//
		// menuItem_Context_NoSelectedItem_NewTask
		//
		this.menuItem_Context_NoSelectedItem_NewTask.Name = "menuItem_Context_NoSelectedItem_NewTask";
		resources.ApplyResources(this.menuItem_Context_NoSelectedItem_NewTask, "menuItem_Context_NoSelectedItem_NewTask");
		this.menuItem_Context_NoSelectedItem_NewTask.Click += new System.EventHandler(this.menuItem_ContextNoSelectedItem_NewTask_Click);
		//
		// menuItem_Context_NoSelectedItem_SelectAll
		//
		this.menuItem_Context_NoSelectedItem_SelectAll.Name = "menuItem_Context_NoSelectedItem_SelectAll";
		resources.ApplyResources(this.menuItem_Context_NoSelectedItem_SelectAll, "menuItem_Context_NoSelectedItem_SelectAll");
		this.menuItem_Context_NoSelectedItem_SelectAll.Click += new System.EventHandler(this.menuItem_Context_SelectAll_Click);
		//
		// controlSidebarSearch
		//
		this.controlSidebarSearch.Name = "controlSidebarSearch";
		this.controlSidebarSearch.BorderStyle = BorderStyle.None;
		resources.ApplyResources(this.controlSidebarSearch, "controlSidebarSearch");
		this.controlSidebarSearch.Enter += new System.EventHandler(this.controlSidebarSearch_Enter);
		this.controlSidebarSearch.Leave += new System.EventHandler(this.controlSidebarSearch_Leave);
		this.controlSidebarSearch.KeyDown += new KeyEventHandler(this.controlSidebarSearch_KeyDown);
		this.controlSidebarSearch.FilterChanged += new System.EventHandler(this.controlSidebarSearch_FilterChanged);
		this.controlSidebarSearch.FilterClear += new System.EventHandler<ControlSearchTextBox.FilterClearEventArgs>(this.controlSidebarSearch_FilterClear);
		//
		// controlToolbar
		//
		var searchHost = new ToolStripControlHost(this.controlSidebarSearch) { AutoSize = false, Margin = new Padding(4, 3, 4, 3) };
		this.controlToolbar.Items.Add(searchHost);
		this.controlToolbar.Dock = DockStyle.Top;
		this.controlToolbar.Name = "controlToolbar";
		this.controlToolbar.Visible = false;
		this.controlToolbar.Paint += new PaintEventHandler(this.controlToolbar_Paint);
		// The search box takes the width of the bar.
		this.controlToolbar.Resize += (sender, e) => searchHost.Width = System.Math.Max(20, this.controlToolbar.DisplayRectangle.Width - searchHost.Margin.Horizontal);
		//
		// controlDataGrid
		//
		resources.ApplyResources(this.controlDataGrid, "controlDataGrid");
		this.controlDataGrid.Dock = DockStyle.Fill;
		this.controlDataGrid.Name = "controlDataGrid";
		this.controlDataGrid.ContextMenuStrip = this.menuStripContext;
		this.controlDataGrid.NoDataContextMenuStrip = this.menuStripContextNoSelectedItem;
		this.controlDataGrid.GroupHeaderContextMenuStrip = this.contextMenuOptions;
		this.controlDataGrid.AllowDrop = true;
		this.controlDataGrid.AddingNewItem += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridAddingNewItemEventArgs>(this.controlDataGrid_AddingNewItem);
		this.controlDataGrid.CellClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.controlDataGrid_CellClicked);
		this.controlDataGrid.CellDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.controlDataGrid_CellDoubleClicked);
		this.controlDataGrid.CellNeedEditMode += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedEditModeEventArgs>(this.controlDataGrid_CellNeedEditMode);
		this.controlDataGrid.CellNeedForegroundColor += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedColorEventArgs>(this.controlDataGrid_CellNeedForegroundColor);
		this.controlDataGrid.CellNeedImage += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.controlDataGrid_CellNeedImage);
		this.controlDataGrid.CellNeedText += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.controlDataGrid_CellNeedText);
		this.controlDataGrid.DrawCell += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DrawDataGridCellEventArgs>(this.controlDataGrid_DrawCell);
		this.controlDataGrid.FocusedIndexChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridFocusedIndexChangedEventArgs>(this.controlDataGrid_FocusedIndexChanged);
		this.controlDataGrid.HoveredRowChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridHoveredRowChangedEventArgs>(this.controlDataGrid_HoveredRowChanged);
		this.controlDataGrid.ItemDrag += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridItemDragEventArgs>(this.controlDataGrid_ItemDrag);
		this.controlDataGrid.NeedItemToAdd += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridNeedItemToAddEventArgs>(this.controlDataGrid_NeedItemToAdd);
		this.controlDataGrid.ProcessCommandKeys += new System.EventHandler<KeyEventArgs>(this.controlDataGrid_ProcessCommandKeys);
		this.controlDataGrid.DragDrop += new DragEventHandler(this.controlDataGrid_DragDrop);
		this.controlDataGrid.DragEnter += new DragEventHandler(this.controlDataGrid_DragEnter);
		this.controlDataGrid.KeyDown += new KeyEventHandler(this.controlDataGrid_KeyDown);
		this.controlDataGrid.KeyPress += new KeyPressEventHandler(this.controlDataGrid_KeyPress);
		//
		// ControlSidebarBoxToDo
		//
		this.Controls.Add(this.controlDataGrid);
		this.Controls.Add(this.controlToolbar);
		this.ContextMenuStrip = this.contextMenuOptions;
		this.Name = "ControlSidebarBoxToDo";
		this.contextMenuOptions.ResumeLayout(false);
		this.menuStripContext.ResumeLayout(false);
		this.menuStripContextNoSelectedItem.ResumeLayout(false);
		this.controlToolbar.ResumeLayout(false);
		this.controlToolbar.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}

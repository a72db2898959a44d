namespace MailClient.UI.Forms
{
	public partial class formEvent : BorderlessBaseFormWithToolbar
	{
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formEvent));
            selectableLabel_ReadOnly_Summary = new MailClient.Common.UI.Controls.SelectableLabel();
            selectableLabel_ReadOnly_Location = new MailClient.Common.UI.Controls.SelectableLabel();
            linkLabel_ReadOnly_Location = new MailClient.Common.UI.Controls.LinkLabelEx();
            selectableLabel_ReadOnly_Start = new MailClient.Common.UI.Controls.SelectableLabel();
            text_General_Summary = new MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox();
            text_General_Location = new MailClient.UI.Controls.TextBox.ControlLocationTextBox();
            combo_General_Category = new MailClient.UI.Controls.ComboBoxCategory();
            label_ShowAs = new MailClient.Common.UI.Controls.RightAlignedLabel();
            check_General_Private = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            date_General_StartDate = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            date_General_StartTime = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            check_General_AllDay = new MailClient.Common.UI.Controls.ControlButtons.ControlToggle();
            realPosition1 = new MailClient.RestoreState.RealPosition(components);
            tableLayout_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            label_Title = new MailClient.Common.UI.Controls.RightAlignedLabel();
            tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            label_Start = new MailClient.Common.UI.Controls.RightAlignedLabel();
            tableLayout_Start = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            comboBoxTimeZone_StartTimezone = new MailClient.UI.Controls.ComboBoxTimeZone();
            linkLabel_AddTimeZone = new MailClient.Common.UI.Controls.LinkLabelEx();
            label_End = new MailClient.Common.UI.Controls.RightAlignedLabel();
            tableLayout_End = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            date_General_EndDate = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            date_General_EndTime = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            selectableLabel_ReadOnly_End = new MailClient.Common.UI.Controls.SelectableLabel();
            comboBoxTimeZone_EndTimezone = new MailClient.UI.Controls.ComboBoxTimeZone();
            combo_General_ShowAs = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            label_Category = new MailClient.Common.UI.Controls.RightAlignedLabel();
            label_Reminder = new MailClient.Common.UI.Controls.RightAlignedLabel();
            combo_General_Reminder = new MailClient.UI.Controls.ComboBoxReminderAdvance();
            label_Recurrence = new MailClient.Common.UI.Controls.RightAlignedLabel();
            comboRecurrence = new MailClient.UI.Controls.ComboRecurrence();
            label_ReadOnly_PartStat = new MailClient.Common.UI.Controls.RightAlignedLabel();
            combo_ReadOnly_ParticipationStatus = new MailClient.UI.Controls.ComboBoxParticipationStatus();
            label_Location = new MailClient.Common.UI.Controls.RightAlignedLabel();
            label_OnlineMeeting = new MailClient.Common.UI.Controls.RightAlignedLabel();
            tableLayoutOnlineMeeting = new System.Windows.Forms.TableLayoutPanel();
            comboBox_OnlineMeetingProviders = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            LinkLabelOnlineMeeting = new MailClient.Common.UI.Controls.SingleLineLinkLabel();
            contextMenuLinkLabelOnlineMeeting = new MailClient.Common.UI.Controls.ContextMenuStripEx(components);
            menuItem_LinkLabelOnlineMeeting_CopyLink = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            label_Participants = new MailClient.Common.UI.Controls.RightAlignedLabel();
            tableLayout_Participants = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            controlAttendeeTextBox = new MailClient.UI.Controls.TextBox.ControlAttendeeTextBox();
            stripButton_Schedule = new MailClient.Common.UI.Controls.ControlButton();
            controlDisplayContactContainer = new MailClient.UI.Controls.ControlDisplayContactContainer();
            label_Attachments = new MailClient.Common.UI.Controls.RightAlignedLabel();
            controlAttachments = new MailClient.UI.Controls.ControlAttachmentsNonMail();
            toolStripButton_BrowseFiles = new MailClient.Common.UI.Controls.ControlButton();
            label_Description = new MailClient.Common.UI.Controls.RightAlignedLabel();
            text_General_Description = new MailClient.UI.Controls.controlMessageEditor();
            stripButton_Attachment = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            linkLabel_AdvancedOptions = new MailClient.Common.UI.Controls.LinkLabelEx();
            contextMenuPartStatus = new MailClient.Common.UI.Controls.ContextMenuStripEx(components);
            menuItem_PartStatus_Accepted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_PartStatus_Declined = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_PartStatus_Tentative = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_PartStatus_NeedsAction = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripItemsLoader_HtmlEditor = new ToolStripItemsLoader(components);
            stripButtonEventFolders_Folder = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonEventFolders();
            stripButton_Reply = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            menuItem_Reply_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            stripButton_Forward = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            menuItem_Forward_ForwardAsICal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            stripButton_StandardEvent = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton();
            stripButton_OnlineMeeting = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton();
            stripButton_OnlineMeetingProperties = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            stripButton_JoinOnlineMeeting = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            controlToolStrip_Caption = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
            toolStripButton_Menu = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu();
            menuItem_Menu_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_File_Save = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_File_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_File_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_File_Close = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_Event_SendEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_ForwardAsICal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_Event_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Event_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_Event_ShowAsIcal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_Event_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools_SpellCheckLanguage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools_UseAutomaticSpellCheck = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools_CheckSpelling = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools_NextMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_Menu_Tools_MarkAllMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            separator_Menu_Tools_Translate = new System.Windows.Forms.ToolStripSeparator();
            menuItem_Menu_Tools_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            stripButton_Signatures = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            stripButton_QuickTexts = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            stripSeparator_SignaturesQuickTexts = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator();
            label_Google_Visibility = new MailClient.Common.UI.Controls.RightAlignedLabel();
            combo_Google_Visibility = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            menuItem_OnlineMeetingProperties_Recording = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_OnlineMeetingProperties_LobbyMode = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_OnlineMeetingProperties_SetCustomPassword = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_OnlineMeetingProperties_UseServerPassword = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            toolStrip_Center.SuspendLayout();
            panel_Content.SuspendLayout();
            toolStrip_Left.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)realPosition1).BeginInit();
            tableLayout_Main.SuspendLayout();
            tableLayoutPanelEx1.SuspendLayout();
            tableLayout_Start.SuspendLayout();
            tableLayout_End.SuspendLayout();
            tableLayoutOnlineMeeting.SuspendLayout();
            contextMenuLinkLabelOnlineMeeting.SuspendLayout();
            tableLayout_Participants.SuspendLayout();
            contextMenuPartStatus.SuspendLayout();
            controlToolStrip_Caption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // stripButton_ActionButton
            // 
            stripButton_ActionButton.DropDownArrowVisible = false;
            resources.ApplyResources(stripButton_ActionButton, "stripButton_ActionButton");
            stripButton_ActionButton.Click += stripButton_ActionButton_Click;
            // 
            // toolStrip_Center
            // 
            toolStrip_Center.Controls.Add(stripButton_StandardEvent);
            toolStrip_Center.Controls.Add(stripButton_OnlineMeeting);
            toolStrip_Center.Controls.Add(stripButton_OnlineMeetingProperties);
            toolStrip_Center.Controls.Add(stripButton_JoinOnlineMeeting);
            toolStrip_Center.Controls.Add(stripButton_Reply);
            toolStrip_Center.Controls.Add(stripButton_Forward);
            toolStrip_Center.Items.Add(stripButton_StandardEvent);
            toolStrip_Center.Items.Add(stripButton_OnlineMeeting);
            toolStrip_Center.Items.Add(stripButton_OnlineMeetingProperties);
            toolStrip_Center.Items.Add(stripButton_JoinOnlineMeeting);
            toolStrip_Center.Items.Add(stripButton_Reply);
            toolStrip_Center.Items.Add(stripButton_Forward);
            toolStrip_Center.ItemsMargin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            resources.ApplyResources(toolStrip_Center, "toolStrip_Center");
            // 
            // panel_Content
            // 
            panel_Content.Controls.Add(tableLayout_Main);
            resources.ApplyResources(panel_Content, "panel_Content");
            // 
            // toolStrip_Left
            // 
            toolStrip_Left.Controls.Add(stripButtonEventFolders_Folder);
            toolStrip_Left.Items.Add(stripButtonEventFolders_Folder);
            resources.ApplyResources(toolStrip_Left, "toolStrip_Left");
            toolStrip_Left.Controls.SetChildIndex(this.stripButtonEventFolders_Folder, 0);
            toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
            // 
            // selectableLabel_ReadOnly_Summary
            // 
            resources.ApplyResources(selectableLabel_ReadOnly_Summary, "selectableLabel_ReadOnly_Summary");
            selectableLabel_ReadOnly_Summary.Cursor = System.Windows.Forms.Cursors.IBeam;
            selectableLabel_ReadOnly_Summary.Name = "selectableLabel_ReadOnly_Summary";
            selectableLabel_ReadOnly_Summary.ShowCaret = false;
            selectableLabel_ReadOnly_Summary.UseMnemonic = false;
            // 
            // selectableLabel_ReadOnly_Location
            // 
            resources.ApplyResources(selectableLabel_ReadOnly_Location, "selectableLabel_ReadOnly_Location");
            tableLayout_Main.SetColumnSpan(selectableLabel_ReadOnly_Location, 4);
            selectableLabel_ReadOnly_Location.Cursor = System.Windows.Forms.Cursors.IBeam;
            selectableLabel_ReadOnly_Location.Name = "selectableLabel_ReadOnly_Location";
            selectableLabel_ReadOnly_Location.ShowCaret = false;
            selectableLabel_ReadOnly_Location.UseMnemonic = false;
            selectableLabel_ReadOnly_Location.AutoEllipsis = true;
            // 
            // linkLabel_ReadOnly_Location
            // 
            resources.ApplyResources(linkLabel_ReadOnly_Location, "linkLabel_ReadOnly_Location");
            tableLayout_Main.SetColumnSpan(linkLabel_ReadOnly_Location, 4);
            linkLabel_ReadOnly_Location.Cursor = System.Windows.Forms.Cursors.IBeam;
            linkLabel_ReadOnly_Location.Name = "linkLabel_ReadOnly_Location";
            linkLabel_ReadOnly_Location.UseMnemonic = false;
            linkLabel_ReadOnly_Location.AutoEllipsis = true;
            linkLabel_ReadOnly_Location.LinkClicked += linkLabel_ReadOnly_Location_LinkClicked;
            // 
            // selectableLabel_ReadOnly_Start
            // 
            selectableLabel_ReadOnly_Start.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(selectableLabel_ReadOnly_Start, "selectableLabel_ReadOnly_Start");
            selectableLabel_ReadOnly_Start.Name = "selectableLabel_ReadOnly_Start";
            selectableLabel_ReadOnly_Start.ShowCaret = false;
            selectableLabel_ReadOnly_Start.UseMnemonic = false;
            // 
            // text_General_Summary
            // 
            resources.ApplyResources(text_General_Summary, "text_General_Summary");
            text_General_Summary.Name = "text_General_Summary";
            text_General_Summary.TextChanged += text_General_Summary_TextChanged;
            // 
            // text_General_Location
            // 
            text_General_Location.AllowDrop = true;
            text_General_Location.AllowSuggestionWidthExceed = true;
            text_General_Location.AutoselectSuggestion = false;
            resources.ApplyResources(text_General_Location, "text_General_Location");
            text_General_Location.ItemType = MailClient.Storage.Application.ItemType.Email;
            text_General_Location.Name = "text_General_Location";
            text_General_Location.SelectableTextBlockStyle = MailClient.Common.UI.Controls.ControlTextBox.TextBlockStyle.Normal;
            text_General_Location.SuggestionChosen += text_General_Location_SuggestionChosen;
            text_General_Location.TextChanged += text_General_Location_TextChanged;
            text_General_Location.Validating += text_General_Location_Validating;
            // 
            // combo_General_Category
            // 
            resources.ApplyResources(combo_General_Category, "combo_General_Category");
            combo_General_Category.Name = "combo_General_Category";
            combo_General_Category.SearchMode = false;
            combo_General_Category.Tag = "advanced";
            combo_General_Category.SelectionChanged += itemControl_Changed;
            // 
            // label_ShowAs
            // 
            resources.ApplyResources(label_ShowAs, "label_ShowAs");
            label_ShowAs.Name = "label_ShowAs";
            label_ShowAs.Tag = "advanced";
            // 
            // check_General_Private
            // 
            tableLayout_Main.SetColumnSpan(check_General_Private, 2);
            resources.ApplyResources(check_General_Private, "check_General_Private");
            check_General_Private.Name = "check_General_Private";
            check_General_Private.Tag = "advanced";
            check_General_Private.CheckedChanged += itemControl_Changed;
            // 
            // label_Google_Visibility
            // 
            resources.ApplyResources(label_Google_Visibility, "label_Google_Visibility");
            label_Google_Visibility.Name = "label_Google_Visibility";
            label_Google_Visibility.Tag = "advanced";
            // 
            // combo_Google_Visibility
            // 
            resources.ApplyResources(combo_Google_Visibility, "combo_Google_Visibility");
            combo_Google_Visibility.Name = "combo_Google_Visibility";
            combo_Google_Visibility.Tag = "advanced";
            combo_Google_Visibility.SelectedIndexChanged += itemControl_Changed;
            // 
            // date_General_StartDate
            // 
            resources.ApplyResources(date_General_StartDate, "date_General_StartDate");
            date_General_StartDate.DisabledBackColor = System.Drawing.SystemColors.ControlLight;
            date_General_StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            date_General_StartDate.Name = "date_General_StartDate";
            date_General_StartDate.NullableValue = new System.DateTime(2019, 10, 2, 20, 59, 5, 612);
            date_General_StartDate.Value = new System.DateTime(2019, 10, 2, 20, 59, 5, 612);
            date_General_StartDate.ValueChanged += date_General_StartDate_ValueChanged;
            // 
            // date_General_StartTime
            // 
            resources.ApplyResources(date_General_StartTime, "date_General_StartTime");
            date_General_StartTime.DisabledBackColor = System.Drawing.SystemColors.ControlLight;
            date_General_StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            date_General_StartTime.Name = "date_General_StartTime";
            date_General_StartTime.NullableValue = new System.DateTime(2007, 4, 3, 8, 0, 0, 0);
            date_General_StartTime.PopupTimeSelector = true;
            date_General_StartTime.Value = new System.DateTime(2007, 4, 3, 8, 0, 0, 0);
            date_General_StartTime.ValueChanged += date_General_StartDate_ValueChanged;
            // 
            // check_General_AllDay
            // 
            resources.ApplyResources(check_General_AllDay, "check_General_AllDay");
            check_General_AllDay.GlyphAlignment = System.Windows.Forms.LeftRightAlignment.Right;
            check_General_AllDay.Name = "check_General_AllDay";
            check_General_AllDay.CheckedChanged += check_General_AllDay_CheckedChanged;
            // 
            // realPosition1
            // 
            realPosition1.Parent = this;
            // 
            // tableLayout_Main
            // 
            resources.ApplyResources(tableLayout_Main, "tableLayout_Main");
            tableLayout_Main.Controls.Add(label_Title, 0, 0);
            tableLayout_Main.Controls.Add(tableLayoutPanelEx1, 1, 0);
            tableLayout_Main.Controls.Add(label_Start, 0, 2);
            tableLayout_Main.Controls.Add(tableLayout_Start, 1, 2);
            tableLayout_Main.Controls.Add(comboBoxTimeZone_StartTimezone, 2, 2);
            tableLayout_Main.Controls.Add(linkLabel_AddTimeZone, 3, 2);
            tableLayout_Main.Controls.Add(label_End, 0, 3);
            tableLayout_Main.Controls.Add(tableLayout_End, 1, 3);
            tableLayout_Main.Controls.Add(comboBoxTimeZone_EndTimezone, 2, 3);
            tableLayout_Main.Controls.Add(label_Google_Visibility, 0, 4);
            tableLayout_Main.Controls.Add(combo_Google_Visibility, 1, 4);
            tableLayout_Main.Controls.Add(label_ShowAs, 0, 5);
            tableLayout_Main.Controls.Add(combo_General_ShowAs, 1, 5);
            tableLayout_Main.Controls.Add(label_Category, 3, 5);
            tableLayout_Main.Controls.Add(combo_General_Category, 4, 5);
            tableLayout_Main.Controls.Add(label_Reminder, 0, 6);
            tableLayout_Main.Controls.Add(combo_General_Reminder, 1, 6);
            tableLayout_Main.Controls.Add(label_Recurrence, 3, 6);
            tableLayout_Main.Controls.Add(comboRecurrence, 4, 6);
            tableLayout_Main.Controls.Add(label_ReadOnly_PartStat, 3, 7);
            tableLayout_Main.Controls.Add(combo_ReadOnly_ParticipationStatus, 4, 7);
            tableLayout_Main.Controls.Add(label_Location, 0, 8);
            tableLayout_Main.Controls.Add(text_General_Location, 1, 8);
            tableLayout_Main.Controls.Add(label_OnlineMeeting, 3, 8);
            tableLayout_Main.Controls.Add(tableLayoutOnlineMeeting, 4, 8);
            tableLayout_Main.Controls.Add(selectableLabel_ReadOnly_Location, 1, 9);
            tableLayout_Main.Controls.Add(linkLabel_ReadOnly_Location, 1, 9);
            tableLayout_Main.Controls.Add(label_Participants, 0, 10);
            tableLayout_Main.Controls.Add(tableLayout_Participants, 1, 10);
            tableLayout_Main.Controls.Add(label_Attachments, 0, 11);
            tableLayout_Main.Controls.Add(controlAttachments, 1, 11);
            tableLayout_Main.Controls.Add(toolStripButton_BrowseFiles, 1, 121);
            tableLayout_Main.Controls.Add(label_Description, 0, 13);
            tableLayout_Main.Controls.Add(text_General_Description, 1, 13);
            tableLayout_Main.Controls.Add(check_General_Private, 1, 14);
            tableLayout_Main.Controls.Add(stripButton_Attachment, 0, 15);
            tableLayout_Main.Controls.Add(linkLabel_AdvancedOptions, 1, 15);
            tableLayout_Main.Name = "tableLayout_Main";
            tableLayout_Main.Layout += tableLayout_Main_Layout;
            // 
            // label_Title
            // 
            resources.ApplyResources(label_Title, "label_Title");
            label_Title.Name = "label_Title";
            // 
            // tableLayoutPanelEx1
            // 
            resources.ApplyResources(tableLayoutPanelEx1, "tableLayoutPanelEx1");
            tableLayout_Main.SetColumnSpan(tableLayoutPanelEx1, 4);
            tableLayoutPanelEx1.Controls.Add(text_General_Summary, 0, 0);
            tableLayoutPanelEx1.Controls.Add(selectableLabel_ReadOnly_Summary, 0, 0);
            tableLayoutPanelEx1.Controls.Add(check_General_AllDay, 1, 0);
            tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            // 
            // label_Start
            // 
            resources.ApplyResources(label_Start, "label_Start");
            label_Start.Name = "label_Start";
            // 
            // tableLayout_Start
            // 
            resources.ApplyResources(tableLayout_Start, "tableLayout_Start");
            tableLayout_Start.Controls.Add(date_General_StartDate, 0, 0);
            tableLayout_Start.Controls.Add(date_General_StartTime, 1, 0);
            tableLayout_Start.Controls.Add(selectableLabel_ReadOnly_Start, 2, 0);
            tableLayout_Start.Name = "tableLayout_Start";
            // 
            // comboBoxTimeZone_StartTimezone
            // 
            resources.ApplyResources(comboBoxTimeZone_StartTimezone, "comboBoxTimeZone_StartTimezone");
            comboBoxTimeZone_StartTimezone.Name = "comboBoxTimeZone_StartTimezone";
            comboBoxTimeZone_StartTimezone.SelectedIndexChanged += comboBoxTimeZone_StartTimezone_SelectedIndexChanged;
            // 
            // linkLabel_AddTimeZone
            // 
            resources.ApplyResources(linkLabel_AddTimeZone, "linkLabel_AddTimeZone");
            tableLayout_Main.SetColumnSpan(linkLabel_AddTimeZone, 2);
            linkLabel_AddTimeZone.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkLabel_AddTimeZone.Name = "linkLabel_AddTimeZone";
            linkLabel_AddTimeZone.TabStop = true;
            linkLabel_AddTimeZone.LinkClicked += linkLabel_AddTimeZone_LinkClicked;
            // 
            // label_End
            // 
            resources.ApplyResources(label_End, "label_End");
            label_End.Name = "label_End";
            // 
            // tableLayout_End
            // 
            resources.ApplyResources(tableLayout_End, "tableLayout_End");
            tableLayout_End.Controls.Add(date_General_EndDate, 0, 0);
            tableLayout_End.Controls.Add(date_General_EndTime, 1, 0);
            tableLayout_End.Controls.Add(selectableLabel_ReadOnly_End, 2, 0);
            tableLayout_End.Name = "tableLayout_End";
            // 
            // date_General_EndDate
            // 
            resources.ApplyResources(date_General_EndDate, "date_General_EndDate");
            date_General_EndDate.DisabledBackColor = System.Drawing.SystemColors.ControlLight;
            date_General_EndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            date_General_EndDate.Name = "date_General_EndDate";
            date_General_EndDate.NullableValue = new System.DateTime(2019, 10, 2, 20, 59, 5, 653);
            date_General_EndDate.Value = new System.DateTime(2019, 10, 2, 20, 59, 5, 653);
            date_General_EndDate.ValueChanged += date_General_EndDate_ValueChanged;
            // 
            // date_General_EndTime
            // 
            resources.ApplyResources(date_General_EndTime, "date_General_EndTime");
            date_General_EndTime.DisabledBackColor = System.Drawing.SystemColors.ControlLight;
            date_General_EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            date_General_EndTime.Name = "date_General_EndTime";
            date_General_EndTime.NullableValue = new System.DateTime(2007, 4, 3, 9, 0, 0, 0);
            date_General_EndTime.PopupTimeSelector = true;
            date_General_EndTime.Value = new System.DateTime(2007, 4, 3, 9, 0, 0, 0);
            date_General_EndTime.ValueChanged += date_General_EndDate_ValueChanged;
            // 
            // selectableLabel_ReadOnly_End
            // 
            selectableLabel_ReadOnly_End.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(selectableLabel_ReadOnly_End, "selectableLabel_ReadOnly_End");
            selectableLabel_ReadOnly_End.Name = "selectableLabel_ReadOnly_End";
            selectableLabel_ReadOnly_End.ShowCaret = false;
            selectableLabel_ReadOnly_End.UseMnemonic = false;
            // 
            // comboBoxTimeZone_EndTimezone
            // 
            resources.ApplyResources(comboBoxTimeZone_EndTimezone, "comboBoxTimeZone_EndTimezone");
            comboBoxTimeZone_EndTimezone.Name = "comboBoxTimeZone_EndTimezone";
            comboBoxTimeZone_EndTimezone.SelectedIndexChanged += comboBoxTimeZone_EndTimezone_SelectedIndexChanged;
            // 
            // combo_General_ShowAs
            // 
            resources.ApplyResources(combo_General_ShowAs, "combo_General_ShowAs");
            combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items"));
            combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items1"));
            combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items2"));
            combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items3"));
            combo_General_ShowAs.Name = "combo_General_ShowAs";
            combo_General_ShowAs.Tag = "advanced";
            combo_General_ShowAs.SelectedIndexChanged += itemControl_Changed;
            // 
            // label_Category
            // 
            resources.ApplyResources(label_Category, "label_Category");
            label_Category.Name = "label_Category";
            label_Category.Tag = "advanced";
            // 
            // label_Reminder
            // 
            resources.ApplyResources(label_Reminder, "label_Reminder");
            label_Reminder.Name = "label_Reminder";
            // 
            // combo_General_Reminder
            // 
            resources.ApplyResources(combo_General_Reminder, "combo_General_Reminder");
            combo_General_Reminder.Editable = true;
            combo_General_Reminder.Name = "combo_General_Reminder";
            combo_General_Reminder.ShowAtStartup = true;
            combo_General_Reminder.ShowNoAdvance = true;
            combo_General_Reminder.SelectedIndexChanged += combo_General_Reminder_SelectedIndexChanged;
            combo_General_Reminder.EditedTextChanged += combo_General_Reminder_EditedTextChanged;
            combo_General_Reminder.TextChanged += itemControl_Changed;
            // 
            // label_Recurrence
            // 
            resources.ApplyResources(label_Recurrence, "label_Recurrence");
            label_Recurrence.Name = "label_Recurrence";
            // 
            // comboRecurrence
            // 
            comboRecurrence.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(comboRecurrence, "comboRecurrence");
            comboRecurrence.Name = "comboRecurrence";
            // 
            // label_ReadOnly_PartStat
            // 
            resources.ApplyResources(label_ReadOnly_PartStat, "label_ReadOnly_PartStat");
            label_ReadOnly_PartStat.Name = "label_ReadOnly_PartStat";
            label_ReadOnly_PartStat.Tag = "";
            // 
            // combo_ReadOnly_ParticipationStatus
            // 
            resources.ApplyResources(combo_ReadOnly_ParticipationStatus, "combo_ReadOnly_ParticipationStatus");
            combo_ReadOnly_ParticipationStatus.Name = "combo_ReadOnly_ParticipationStatus";
            combo_ReadOnly_ParticipationStatus.Tag = "";
            combo_ReadOnly_ParticipationStatus.SelectedIndexChanged += combo_ReadOnly_ParticipationStatus_SelectedIndexChanged;
            // 
            // label_Location
            // 
            resources.ApplyResources(label_Location, "label_Location");
            label_Location.Name = "label_Location";
            // 
            // label_OnlineMeeting
            // 
            resources.ApplyResources(label_OnlineMeeting, "label_OnlineMeeting");
            label_OnlineMeeting.Name = "label_OnlineMeeting";
            // 
            // tableLayoutOnlineMeeting
            // 
            resources.ApplyResources(tableLayoutOnlineMeeting, "tableLayoutOnlineMeeting");
            tableLayoutOnlineMeeting.Controls.Add(comboBox_OnlineMeetingProviders, 0, 0);
            tableLayoutOnlineMeeting.Controls.Add(LinkLabelOnlineMeeting, 1, 0);
            tableLayoutOnlineMeeting.Name = "tableLayoutOnlineMeeting";
            // 
            // comboBox_OnlineMeetingProviders
            // 
            resources.ApplyResources(comboBox_OnlineMeetingProviders, "comboBox_OnlineMeetingProviders");
            comboBox_OnlineMeetingProviders.Name = "comboBox_OnlineMeetingProviders";
            comboBox_OnlineMeetingProviders.SelectedIndexChanged += ComboBox_OnlineMeetingProviders_SelectedIndexChanged;
            // 
            // LinkLabelOnlineMeeting
            // 
            resources.ApplyResources(LinkLabelOnlineMeeting, "LinkLabelOnlineMeeting");
            LinkLabelOnlineMeeting.AutoEllipsis = true;
            LinkLabelOnlineMeeting.ContextMenuStrip = contextMenuLinkLabelOnlineMeeting;
            LinkLabelOnlineMeeting.Name = "LinkLabelOnlineMeeting";
            LinkLabelOnlineMeeting.TabStop = true;
            LinkLabelOnlineMeeting.LinkClicked += LinkLabelOnlineMeeting_LinkClicked;
            // 
            // contextMenuLinkLabelOnlineMeeting
            // 
            contextMenuLinkLabelOnlineMeeting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_LinkLabelOnlineMeeting_CopyLink });
            contextMenuLinkLabelOnlineMeeting.Name = "contextMenuLinkLabelOnlineMeeting";
            resources.ApplyResources(contextMenuLinkLabelOnlineMeeting, "contextMenuLinkLabelOnlineMeeting");
            // 
            // menuItem_LinkLabelOnlineMeeting_CopyLink
            // 
            menuItem_LinkLabelOnlineMeeting_CopyLink.Name = "menuItem_LinkLabelOnlineMeeting_CopyLink";
            resources.ApplyResources(menuItem_LinkLabelOnlineMeeting_CopyLink, "menuItem_LinkLabelOnlineMeeting_CopyLink");
            menuItem_LinkLabelOnlineMeeting_CopyLink.Click += menuItem_LinkLabelOnlineMeeting_CopyLink_Click;
            // 
            // label_Participants
            // 
            resources.ApplyResources(label_Participants, "label_Participants");
            label_Participants.Name = "label_Participants";
            // 
            // tableLayout_Participants
            // 
            resources.ApplyResources(tableLayout_Participants, "tableLayout_Participants");
            tableLayout_Main.SetColumnSpan(tableLayout_Participants, 4);
            tableLayout_Participants.Controls.Add(controlAttendeeTextBox, 0, 0);
            tableLayout_Participants.Controls.Add(stripButton_Schedule, 1, 0);
            tableLayout_Participants.Controls.Add(controlDisplayContactContainer, 0, 1);
            tableLayout_Participants.Name = "tableLayout_Participants";
            // 
            // controlAttendeeTextBox
            // 
            resources.ApplyResources(controlAttendeeTextBox, "controlAttendeeTextBox");
            controlAttendeeTextBox.DontShowContextMenuIfMouseOutOfPadding = true;
            controlAttendeeTextBox.ExpandDistributionListAfterSuggestionSelected = true;
            controlAttendeeTextBox.LookupAddressType = MailClient.Accounts.AddressType.Any;
            controlAttendeeTextBox.Name = "controlAttendeeTextBox";
            controlAttendeeTextBox.SelectableTextBlockStyle = MailClient.Common.UI.Controls.ControlTextBox.TextBlockStyle.Normal;
            controlAttendeeTextBox.ShowOnlineStatuses = false;
            controlAttendeeTextBox.AttendeesAdded += controlAttendeeTextBox_AttendeesAdded;
            controlAttendeeTextBox.TextChanged += controlAttendeeTextBox_TextChanged;
            // 
            // stripButton_Schedule
            // 
            resources.ApplyResources(stripButton_Schedule, "stripButton_Schedule");
            stripButton_Schedule.Name = "stripButton_Schedule";
            stripButton_Schedule.Click += stripButton_Schedule_Click;
            // 
            // controlDisplayContactContainer
            // 
            resources.ApplyResources(controlDisplayContactContainer, "controlDisplayContactContainer");
            controlDisplayContactContainer.Name = "controlDisplayContactContainer";
            controlDisplayContactContainer.ControlAdded += controlDisplayContactContainer_ControlAdded;
            controlDisplayContactContainer.ControlRemoved += controlDisplayContactContainer_ControlRemoved;
            // 
            // label_Attachments
            // 
            resources.ApplyResources(label_Attachments, "label_Attachments");
            label_Attachments.Name = "label_Attachments";
            label_Attachments.Tag = "";
            // 
            // controlAttachments
            // 
            controlAttachments.AllowDrop = true;
            tableLayout_Main.SetColumnSpan(controlAttachments, 4);
            resources.ApplyResources(controlAttachments, "controlAttachments");
            controlAttachments.Name = "controlAttachments";
            controlAttachments.Tag = "";
            controlAttachments.ItemsChanged += controlAttachments_AttachmentsChanged;
            // 
            // toolStripButton_BrowseFiles
            // 
            resources.ApplyResources(toolStripButton_BrowseFiles, "toolStripButton_BrowseFiles");
            toolStripButton_BrowseFiles.Name = "toolStripButton_BrowseFiles";
            toolStripButton_BrowseFiles.Tag = "";
            toolStripButton_BrowseFiles.Click += toolStripButton_BrowseFiles_Click;
            // 
            // label_Description
            // 
            resources.ApplyResources(label_Description, "label_Description");
            label_Description.Name = "label_Description";
            label_Description.Tag = "advanced";
            // 
            // text_General_Description
            // 
            resources.ApplyResources(text_General_Description, "text_General_Description");
            text_General_Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tableLayout_Main.SetColumnSpan(text_General_Description, 4);
            text_General_Description.Name = "text_General_Description";
            text_General_Description.Tag = "advanced";
            text_General_Description.UseImageEmoticons = false;
            text_General_Description.ShowInsertVariable = false;
            text_General_Description.TextBoxMode = true;
            text_General_Description.ToolBarCustomizeNeeded += text_General_Description_ToolBarCustomizeNeeded;
            text_General_Description.ToolBarChanged += text_General_Description_ToolBarChanged;
            text_General_Description.ToolBarEditContextMenuOpening += Text_General_Description_ToolBarEditContextMenuOpening;
            // 
            // stripButton_Attachment
            // 
            stripButton_Attachment.GroupKey = "attachment";
            resources.ApplyResources(stripButton_Attachment, "stripButton_Attachment");
            stripButton_Attachment.Name = "stripButton_Attachment";
            stripButton_Attachment.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextBeside;
            stripButton_Attachment.Click += stripButton_Attachment_Click;
            // 
            // linkLabel_AdvancedOptions
            // 
            resources.ApplyResources(linkLabel_AdvancedOptions, "linkLabel_AdvancedOptions");
            tableLayout_Main.SetColumnSpan(linkLabel_AdvancedOptions, 4);
            linkLabel_AdvancedOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkLabel_AdvancedOptions.Name = "linkLabel_AdvancedOptions";
            linkLabel_AdvancedOptions.TabStop = true;
            linkLabel_AdvancedOptions.LinkClicked += linkLabel_AdvancedOptions_LinkClicked;
            // 
            // contextMenuPartStatus
            // 
            contextMenuPartStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_PartStatus_Accepted, menuItem_PartStatus_Declined, menuItem_PartStatus_Tentative, menuItem_PartStatus_NeedsAction });
            contextMenuPartStatus.Name = "contextMenuPartStatus";
            resources.ApplyResources(contextMenuPartStatus, "contextMenuPartStatus");
            contextMenuPartStatus.ItemClicked += contextMenuPartStatus_ItemClicked;
            // 
            // menuItem_PartStatus_Accepted
            // 
            menuItem_PartStatus_Accepted.Name = "menuItem_PartStatus_Accepted";
            menuItem_PartStatus_Accepted.Tag = "0";
            resources.ApplyResources(menuItem_PartStatus_Accepted, "menuItem_PartStatus_Accepted");
            // 
            // menuItem_PartStatus_Declined
            // 
            menuItem_PartStatus_Declined.Name = "menuItem_PartStatus_Declined";
            menuItem_PartStatus_Declined.Tag = "1";
            resources.ApplyResources(menuItem_PartStatus_Declined, "menuItem_PartStatus_Declined");
            // 
            // menuItem_PartStatus_Tentative
            // 
            menuItem_PartStatus_Tentative.Name = "menuItem_PartStatus_Tentative";
            menuItem_PartStatus_Tentative.Tag = "2";
            resources.ApplyResources(menuItem_PartStatus_Tentative, "menuItem_PartStatus_Tentative");
            // 
            // menuItem_PartStatus_NeedsAction
            // 
            menuItem_PartStatus_NeedsAction.Name = "menuItem_PartStatus_NeedsAction";
            menuItem_PartStatus_NeedsAction.Tag = "5";
            resources.ApplyResources(menuItem_PartStatus_NeedsAction, "menuItem_PartStatus_NeedsAction");
            // 
            // toolStripItemsLoader_HtmlEditor
            // 
            this.toolStripItemsLoader_HtmlEditor.HiddenItemPosition = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Left;
            this.toolStripItemsLoader_HtmlEditor.IgnoredGroups = "customize;addMention";
            this.toolStripItemsLoader_HtmlEditor.SettingsKey = "toolStripItems_HtmlEditor";
            // 
            // stripButtonEventFolders_Folder
            // 
            stripButtonEventFolders_Folder.AllowImageInvert = false;
            resources.ApplyResources(stripButtonEventFolders_Folder, "stripButtonEventFolders_Folder");
            stripButtonEventFolders_Folder.Name = "stripButtonEventFolders_Folder";
            stripButtonEventFolders_Folder.NoFolderImage = null;
            stripButtonEventFolders_Folder.SelectedFolder = null;
            stripButtonEventFolders_Folder.FolderChanged += stripButtonEventFolders_Folder_FolderChanged;
            // 
            // stripButton_Reply
            // 
            stripButton_Reply.AllowRoundedCorners = false;
            resources.ApplyResources(stripButton_Reply, "stripButton_Reply");
            stripButton_Reply.Name = "stripButton_Reply";
            stripButton_Reply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Reply_ReplyAll });
            stripButton_Reply.Click += stripButton_Reply_Click;
            // 
            // menuItem_Reply_ReplyAll
            // 
            resources.ApplyResources(menuItem_Reply_ReplyAll, "menuItem_Reply_ReplyAll");
            menuItem_Reply_ReplyAll.Name = "menuItem_Reply_ReplyAll";
            menuItem_Reply_ReplyAll.Click += menuItem_Reply_ReplyAll_Click;
            // 
            // stripButton_Forward
            // 
            stripButton_Forward.AllowRoundedCorners = false;
            resources.ApplyResources(stripButton_Forward, "stripButton_Forward");
            stripButton_Forward.Name = "stripButton_Forward";
            stripButton_Forward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Forward_ForwardAsICal });
            stripButton_Forward.Click += stripButton_Forward_Click;
            // 
            // menuItem_Forward_ForwardAsICal
            // 
            resources.ApplyResources(menuItem_Forward_ForwardAsICal, "menuItem_Forward_ForwardAsICal");
            menuItem_Forward_ForwardAsICal.Name = "menuItem_Forward_ForwardAsICal";
            menuItem_Forward_ForwardAsICal.Click += menuItem_Forward_ForwardAsICal_Click;
            // 
            // stripButton_StandardEvent
            // 
            stripButton_StandardEvent.AllowRoundedCorners = false;
            stripButton_StandardEvent.Checked = true;
            resources.ApplyResources(stripButton_StandardEvent, "stripButton_StandardEvent");
            stripButton_StandardEvent.Name = "stripButton_StandardEvent";
            stripButton_StandardEvent.Click += stripButton_InPersonMeeting_Click;
            // 
            // stripButton_OnlineMeeting
            // 
            stripButton_OnlineMeeting.AllowRoundedCorners = false;
            resources.ApplyResources(stripButton_OnlineMeeting, "stripButton_OnlineMeeting");
            stripButton_OnlineMeeting.Name = "stripButton_OnlineMeeting";
            stripButton_OnlineMeeting.Click += stripButton_OnlineMeeting_Click;
            // 
            // stripButton_OnlineMeetingProperties
            // 
            stripButton_OnlineMeetingProperties.AllowRoundedCorners = false;
            stripButton_OnlineMeetingProperties.DropDownSplit = false;
            resources.ApplyResources(stripButton_OnlineMeetingProperties, "stripButton_OnlineMeetingProperties");
            stripButton_OnlineMeetingProperties.Name = "stripButton_OnlineMeetingProperties";
            stripButton_OnlineMeetingProperties.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_OnlineMeetingProperties_Recording, menuItem_OnlineMeetingProperties_LobbyMode, menuItem_OnlineMeetingProperties_SetCustomPassword, menuItem_OnlineMeetingProperties_UseServerPassword, menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount });
            // 
            // menuItem_OnlineMeetingProperties_Recording
            // 
            resources.ApplyResources(menuItem_OnlineMeetingProperties_Recording, "menuItem_OnlineMeetingProperties_Recording");
            menuItem_OnlineMeetingProperties_Recording.Name = "menuItem_OnlineMeetingProperties_Recording";
            menuItem_OnlineMeetingProperties_Recording.CheckOnClick = true;
            // 
            // menuItem_OnlineMeetingProperties_LobbyMode
            // 
            resources.ApplyResources(menuItem_OnlineMeetingProperties_LobbyMode, "menuItem_OnlineMeetingProperties_LobbyMode");
            menuItem_OnlineMeetingProperties_LobbyMode.Name = "menuItem_OnlineMeetingProperties_LobbyMode";
            menuItem_OnlineMeetingProperties_LobbyMode.CheckOnClick = true;
            // 
            // menuItem_OnlineMeetingProperties_SetCustomPassword
            // 
            resources.ApplyResources(menuItem_OnlineMeetingProperties_SetCustomPassword, "menuItem_OnlineMeetingProperties_SetCustomPassword");
            menuItem_OnlineMeetingProperties_SetCustomPassword.Name = "menuItem_OnlineMeetingProperties_SetCustomPassword";
            menuItem_OnlineMeetingProperties_SetCustomPassword.Click += menuItem_OnlineMeetingProperties_SetCustomPassword_Click;
            // 
            // menuItem_OnlineMeetingProperties_UseServerPassword
            // 
            resources.ApplyResources(menuItem_OnlineMeetingProperties_UseServerPassword, "menuItem_OnlineMeetingProperties_UseServerPassword");
            menuItem_OnlineMeetingProperties_UseServerPassword.Name = "menuItem_OnlineMeetingProperties_UseServerPassword";
            menuItem_OnlineMeetingProperties_UseServerPassword.CheckOnClick = true;
            // 
            // menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount
            // 
            resources.ApplyResources(menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount, "menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount");
            menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Name = "menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount";
            menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.CheckOnClick = true;
            // 
            // stripButton_JoinOnlineMeeting
            // 
            resources.ApplyResources(stripButton_JoinOnlineMeeting, "stripButton_JoinOnlineMeeting");
            stripButton_JoinOnlineMeeting.Name = "stripButton_JoinOnlineMeeting";
            stripButton_JoinOnlineMeeting.Click += stripButton_JoinOnlineMeeting_Click;
            // 
            // controlToolStrip_Caption
            // 
            resources.ApplyResources(controlToolStrip_Caption, "controlToolStrip_Caption");
            controlToolStrip_Caption.Controls.Add(toolStripButton_Menu);
            controlToolStrip_Caption.Items.Add(toolStripButton_Menu);
            controlToolStrip_Caption.Name = "controlToolStrip_Caption";
            controlToolStrip_Caption.MoreButtonKind = MailClient.Common.UI.Controls.ControlToolStrip.MoreButtonVisibility.OnlyWhenWindowIsSmaller;
            // 
            // toolStripButton_Menu
            // 
            toolStripButton_Menu.DropDownArrowVisible = false;
            toolStripButton_Menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Menu_File, menuItem_Menu_Event, menuItem_Menu_Tools });
            resources.ApplyResources(toolStripButton_Menu, "toolStripButton_Menu");
            toolStripButton_Menu.Name = "toolStripButton_Menu";
            toolStripButton_Menu.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextBeside;
            toolStripButton_Menu.DropDownOpening += toolStripButton_Menu_DropDownOpening;
            // 
            // menuItem_Menu_File
            // 
            menuItem_Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Menu_File_Save, menuItem_Menu_File_SaveAs, toolStripSeparator1, menuItem_Menu_File_Print, toolStripSeparator2, menuItem_Menu_File_Close });
            menuItem_Menu_File.Name = "menuItem_Menu_File";
            resources.ApplyResources(menuItem_Menu_File, "menuItem_Menu_File");
            // 
            // menuItem_Menu_File_Save
            // 
            menuItem_Menu_File_Save.Name = "menuItem_Menu_File_Save";
            resources.ApplyResources(menuItem_Menu_File_Save, "menuItem_Menu_File_Save");
            menuItem_Menu_File_Save.Click += menuItem_Menu_File_Save_Click;
            // 
            // menuItem_Menu_File_SaveAs
            // 
            menuItem_Menu_File_SaveAs.Name = "menuItem_Menu_File_SaveAs";
            resources.ApplyResources(menuItem_Menu_File_SaveAs, "menuItem_Menu_File_SaveAs");
            menuItem_Menu_File_SaveAs.Click += menuItem_Menu_File_SaveAs_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItem_Menu_File_Print
            // 
            menuItem_Menu_File_Print.Name = "menuItem_Menu_File_Print";
            resources.ApplyResources(menuItem_Menu_File_Print, "menuItem_Menu_File_Print");
            menuItem_Menu_File_Print.Click += menuItem_Menu_File_Print_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuItem_Menu_File_Close
            // 
            menuItem_Menu_File_Close.Name = "menuItem_Menu_File_Close";
            resources.ApplyResources(menuItem_Menu_File_Close, "menuItem_Menu_File_Close");
            menuItem_Menu_File_Close.Click += menuItem_Menu_File_Close_Click;
            // 
            // menuItem_Menu_Event
            // 
            menuItem_Menu_Event.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Menu_Event_Tag, toolStripSeparator3, menuItem_Menu_Event_SendEmail, menuItem_Menu_Event_Reply, menuItem_Menu_Event_ReplyAll, menuItem_Menu_Event_Forward, menuItem_Menu_Event_ForwardAsICal, toolStripSeparator4, menuItem_Menu_Event_CopyToFolder, menuItem_Menu_Event_MoveToFolder, toolStripSeparator5, menuItem_Menu_Event_ShowAsIcal, toolStripSeparator6, menuItem_Menu_Event_Delete });
            menuItem_Menu_Event.Name = "menuItem_Menu_Event";
            resources.ApplyResources(menuItem_Menu_Event, "menuItem_Menu_Event");
            // 
            // menuItem_Menu_Event_Tag
            // 
            menuItem_Menu_Event_Tag.Name = "menuItem_Menu_Event_Tag";
            menuItem_Menu_Event_Tag.ParentItemType = MailClient.Storage.Application.ItemType.None;
            resources.ApplyResources(menuItem_Menu_Event_Tag, "menuItem_Menu_Event_Tag");
            menuItem_Menu_Event_Tag.CategoryNamesChanged += MenuItem_Menu_Event_Tag_CategoriesChanged;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuItem_Menu_Event_SendEmail
            // 
            menuItem_Menu_Event_SendEmail.Name = "menuItem_Menu_Event_SendEmail";
            resources.ApplyResources(menuItem_Menu_Event_SendEmail, "menuItem_Menu_Event_SendEmail");
            menuItem_Menu_Event_SendEmail.Click += menuItem_Menu_Event_SendEmail_Click;
            // 
            // menuItem_Menu_Event_Reply
            // 
            menuItem_Menu_Event_Reply.Name = "menuItem_Menu_Event_Reply";
            resources.ApplyResources(menuItem_Menu_Event_Reply, "menuItem_Menu_Event_Reply");
            menuItem_Menu_Event_Reply.Click += menuItem_Menu_Event_Reply_Click;
            // 
            // menuItem_Menu_Event_ReplyAll
            // 
            menuItem_Menu_Event_ReplyAll.Name = "menuItem_Menu_Event_ReplyAll";
            resources.ApplyResources(menuItem_Menu_Event_ReplyAll, "menuItem_Menu_Event_ReplyAll");
            menuItem_Menu_Event_ReplyAll.Click += menuItem_Menu_Event_ReplyAll_Click;
            // 
            // menuItem_Menu_Event_Forward
            // 
            menuItem_Menu_Event_Forward.Name = "menuItem_Menu_Event_Forward";
            resources.ApplyResources(menuItem_Menu_Event_Forward, "menuItem_Menu_Event_Forward");
            menuItem_Menu_Event_Forward.Click += menuItem_Menu_Event_Forward_Click;
            // 
            // menuItem_Menu_Event_ForwardAsICal
            // 
            menuItem_Menu_Event_ForwardAsICal.Name = "menuItem_Menu_Event_ForwardAsICal";
            resources.ApplyResources(menuItem_Menu_Event_ForwardAsICal, "menuItem_Menu_Event_ForwardAsICal");
            menuItem_Menu_Event_ForwardAsICal.Click += menuItem_Menu_Event_ForwardAsICal_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuItem_Menu_Event_CopyToFolder
            // 
            menuItem_Menu_Event_CopyToFolder.Name = "menuItem_Menu_Event_CopyToFolder";
            resources.ApplyResources(menuItem_Menu_Event_CopyToFolder, "menuItem_Menu_Event_CopyToFolder");
            menuItem_Menu_Event_CopyToFolder.Click += menuItem_Menu_Event_CopyToFolder_Click;
            // 
            // menuItem_Menu_Event_MoveToFolder
            // 
            menuItem_Menu_Event_MoveToFolder.Name = "menuItem_Menu_Event_MoveToFolder";
            resources.ApplyResources(menuItem_Menu_Event_MoveToFolder, "menuItem_Menu_Event_MoveToFolder");
            menuItem_Menu_Event_MoveToFolder.Click += menuItem_Menu_Event_MoveToFolder_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuItem_Menu_Event_ShowAsIcal
            // 
            menuItem_Menu_Event_ShowAsIcal.Name = "menuItem_Menu_Event_ShowAsIcal";
            resources.ApplyResources(menuItem_Menu_Event_ShowAsIcal, "menuItem_Menu_Event_ShowAsIcal");
            menuItem_Menu_Event_ShowAsIcal.Click += menuItem_Menu_Event_ShowAsIcal_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
            // 
            // menuItem_Menu_Event_Delete
            // 
            menuItem_Menu_Event_Delete.Name = "menuItem_Menu_Event_Delete";
            resources.ApplyResources(menuItem_Menu_Event_Delete, "menuItem_Menu_Event_Delete");
            menuItem_Menu_Event_Delete.Click += menuItem_Menu_Event_Delete_Click;
            // 
            // menuItem_Menu_Tools
            // 
            menuItem_Menu_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItem_Menu_Tools_SpellCheckLanguage, menuItem_Menu_Tools_UseAutomaticSpellCheck, menuItem_Menu_Tools_CheckSpelling, menuItem_Menu_Tools_NextMisspelled, menuItem_Menu_Tools_MarkAllMisspelled, separator_Menu_Tools_Translate, menuItem_Menu_Tools_Translate });
            menuItem_Menu_Tools.Name = "menuItem_Menu_Tools";
            resources.ApplyResources(menuItem_Menu_Tools, "menuItem_Menu_Tools");
            // 
            // menuItem_Menu_Tools_SpellCheckLanguage
            // 
            menuItem_Menu_Tools_SpellCheckLanguage.Name = "menuItem_Menu_Tools_SpellCheckLanguage";
            resources.ApplyResources(menuItem_Menu_Tools_SpellCheckLanguage, "menuItem_Menu_Tools_SpellCheckLanguage");
            // 
            // menuItem_Menu_Tools_UseAutomaticSpellCheck
            // 
            menuItem_Menu_Tools_UseAutomaticSpellCheck.Name = "menuItem_Menu_Tools_UseAutomaticSpellCheck";
            resources.ApplyResources(menuItem_Menu_Tools_UseAutomaticSpellCheck, "menuItem_Menu_Tools_UseAutomaticSpellCheck");
            menuItem_Menu_Tools_UseAutomaticSpellCheck.Click += menuItem_Menu_Tools_UseAutomaticSpellCheck_Click;
            // 
            // menuItem_Menu_Tools_CheckSpelling
            // 
            menuItem_Menu_Tools_CheckSpelling.Name = "menuItem_Menu_Tools_CheckSpelling";
            resources.ApplyResources(menuItem_Menu_Tools_CheckSpelling, "menuItem_Menu_Tools_CheckSpelling");
            menuItem_Menu_Tools_CheckSpelling.Click += menuItem_Menu_Tools_CheckSpelling_Click;
            // 
            // menuItem_Menu_Tools_NextMisspelled
            // 
            menuItem_Menu_Tools_NextMisspelled.Name = "menuItem_Menu_Tools_NextMisspelled";
            resources.ApplyResources(menuItem_Menu_Tools_NextMisspelled, "menuItem_Menu_Tools_NextMisspelled");
            menuItem_Menu_Tools_NextMisspelled.Click += menuItem_Menu_Tools_NextMisspelled_Click;
            // 
            // menuItem_Menu_Tools_MarkAllMisspelled
            // 
            menuItem_Menu_Tools_MarkAllMisspelled.Name = "menuItem_Menu_Tools_MarkAllMisspelled";
            resources.ApplyResources(menuItem_Menu_Tools_MarkAllMisspelled, "menuItem_Menu_Tools_MarkAllMisspelled");
            menuItem_Menu_Tools_MarkAllMisspelled.Click += menuItem_Menu_Tools_MarkAllMisspelled_Click;
            // 
            // separator_Menu_Tools_Translate
            // 
            separator_Menu_Tools_Translate.Name = "separator_Menu_Tools_Translate";
            resources.ApplyResources(separator_Menu_Tools_Translate, "separator_Menu_Tools_Translate");
            // 
            // menuItem_Menu_Tools_Translate
            // 
            menuItem_Menu_Tools_Translate.Name = "menuItem_Menu_Tools_Translate";
            resources.ApplyResources(menuItem_Menu_Tools_Translate, "menuItem_Menu_Tools_Translate");
            menuItem_Menu_Tools_Translate.Click += menuItem_Menu_Tools_Translate_Click;
            // 
            // stripButton_Signatures
            // 
            stripButton_Signatures.DropDownSplit = false;
            stripButton_Signatures.GroupKey = "signQuick";
            resources.ApplyResources(stripButton_Signatures, "stripButton_Signatures");
            stripButton_Signatures.Name = "stripButton_Signatures";
            stripButton_Signatures.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextBeside;
            // 
            // stripButton_QuickTexts
            // 
            stripButton_QuickTexts.DropDownSplit = false;
            stripButton_QuickTexts.GroupKey = "signQuick";
            resources.ApplyResources(stripButton_QuickTexts, "stripButton_QuickTexts");
            stripButton_QuickTexts.Name = "stripButton_QuickTexts";
            stripButton_QuickTexts.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextBeside;
            // 
            // stripSeparator_SignaturesQuickTexts
            // 
            stripSeparator_SignaturesQuickTexts.GroupKey = "signQuick";
            resources.ApplyResources(stripSeparator_SignaturesQuickTexts, "stripSeparator_SignaturesQuickTexts");
            stripSeparator_SignaturesQuickTexts.Name = "stripSeparator_SignaturesQuickTexts";
            // 
            // formEvent
            // 
            AcceptButton = stripButton_ActionButton;
            AllowDrop = true;
            resources.ApplyResources(this, "$this");
            CaptionToolStrip = controlToolStrip_Caption;
            ShowIcon = false;
            Controls.Add(controlToolStrip_Caption);
            IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
            KeyPreview = true;
            Name = "formEvent";
            realPosition1.SetRestoreLocation(this, true);
            FormClosing += formEvent_FormClosing;
            FormClosed += formEvent_FormClosed;
            Controls.SetChildIndex(panel_Content, 0);
            Controls.SetChildIndex(controlToolStrip_Caption, 0);
            toolStrip_Center.ResumeLayout(false);
            toolStrip_Center.PerformLayout();
            panel_Content.ResumeLayout(false);
            toolStrip_Left.ResumeLayout(false);
            toolStrip_Left.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)realPosition1).EndInit();
            tableLayout_Main.ResumeLayout(false);
            tableLayout_Main.PerformLayout();
            tableLayoutPanelEx1.ResumeLayout(false);
            tableLayoutPanelEx1.PerformLayout();
            tableLayout_Start.ResumeLayout(false);
            tableLayout_Start.PerformLayout();
            tableLayout_End.ResumeLayout(false);
            tableLayout_End.PerformLayout();
            tableLayoutOnlineMeeting.ResumeLayout(false);
            tableLayoutOnlineMeeting.PerformLayout();
            contextMenuLinkLabelOnlineMeeting.ResumeLayout(false);
            tableLayout_Participants.ResumeLayout(false);
            tableLayout_Participants.PerformLayout();
            contextMenuPartStatus.ResumeLayout(false);
            controlToolStrip_Caption.ResumeLayout(false);
            controlToolStrip_Caption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

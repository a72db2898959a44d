namespace MailClient.UI.Forms
{
    using MailClient.Collections;
    using MailClient.Common.UI.Controls.ControlButtons;
    using MailClient.Common.UI.Controls.ControlToolStrip;
    using MailClient.Common.UI.Controls.DateTimePicker;
    using MailClient.Common.UI.Controls;
    using MailClient.Common.UI;
    using MailClient.Resources.UI;
    using MailClient.RestoreState;
    using MailClient.UI.Controls.TextBox;
    using MailClient.UI.Controls.ToolStripButtons;
    using MailClient.UI.Controls.ToolStripMenuItems;
    using MailClient.UI.Controls;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using MailClient.Common.UI.Controls.ControlTextBox;

    /// <summary>
    /// Task edit form.
    /// </summary>
    [SuppressMessage("Critical Code Smell", "S1121:Assignments should not be made from within sub-expressions", Justification = "Event handlers.")]
    [SuppressMessage("Critical Code Smell", "S1066:Collapsible \"if\" statements should be merged", Justification = "Designer file.")]
    [SuppressMessage("Critical Code Smell", "S2333:Partial modifiers should not be used when there's only one part", Justification = "Designer file.")]
    [SuppressMessage("Minor Code Smell", "S3443:Invalid format specifiers should not be used", Justification = "Simpler format.")]
    public partial class formTask
    {
        #region Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formTask));
            this.text_General_Location = new MailClient.UI.Controls.TextBox.ControlLocationTextBox();
            this.label_Location = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.label_Notes = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.text_General_Description = new MailClient.UI.Controls.controlMessageEditor();
            this.text_General_Subject = new MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox();
            this.label_Title = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.label_Category = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.combo_General_Category = new MailClient.UI.Controls.ComboBoxCategory();
            this.label_Start = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.label_Due = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.date_General_StartDate = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            this.date_General_DueDate = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            this.label_Complete = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.label_Status = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.numeric_General_Percent = new MailClient.UI.Controls.ComboBoxPercentage();
            this.date_General_ReminderTime = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            this.date_General_ReminderDate = new MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker();
            this.label_Reminder = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.check_Private = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.realPosition1 = new MailClient.RestoreState.RealPosition(this.components);
            this.tableLayoutPanel_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_Recurrence = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.comboRecurrence = new MailClient.UI.Controls.ComboRecurrence();
            this.combo_General_Status = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
            this.tableLayoutPanel2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_AssignTo = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.tableLayout_Assign = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.controlAttendeeTextBox = new MailClient.UI.Controls.TextBox.ControlAttendeeTextBox();
            this.controlDisplayContactContainer = new MailClient.UI.Controls.ControlDisplayContactContainer();
            this.label_Attachments = new MailClient.Common.UI.Controls.RightAlignedLabel();
            this.controlAttachments = new MailClient.UI.Controls.ControlAttachmentsNonMail();
            this.toolStripButton_BrowseFiles = new MailClient.Common.UI.Controls.ControlButton();
            this.stripButton_Attachment = new ControlToolStripButton();
            this.linkLabel_AdvancedOptions = new MailClient.Common.UI.Controls.LinkLabelEx();
            this.contextMenuPartStatus = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.menuItem_PartStatus_Accepted = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_PartStatus_Declined = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_PartStatus_Tentative = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_PartStatus_Completed = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_PartStatus_InProgress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripItemsLoader_HtmlEditor = new ToolStripItemsLoader(this.components);
            this.stripButtonTaskFolders_Folder = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonTaskFolders();
            this.menuItem_Menu_Task = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_Task_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_ReplyAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_Forward = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_ForwardAsICal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_SendEmail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_Task_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Task_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_Task_ShowAsIcal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_Task_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_File_Save = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_File_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_File_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_File_Close = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_SpellCheckLanguage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_CheckSpelling = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_NextMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_MarkAllMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.separator_Menu_Tools_Translate = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_Menu_Tools_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.controlToolStrip_Caption = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
            this.toolStripButton_Menu = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu();
            this.stripButton_Signatures = new ControlToolStripButton();
            this.stripButton_QuickTexts = new ControlToolStripButton();
            this.stripSeparator_SignaturesQuickTexts = new ControlToolStripSeparator();
            this.panel_Content.SuspendLayout();
            this.toolStrip_Left.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.realPosition1)).BeginInit();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayout_Assign.SuspendLayout();
            this.contextMenuPartStatus.SuspendLayout();
            this.controlToolStrip_Caption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // stripButton_ActionButton
            // 
            this.stripButton_ActionButton.DropDownArrowVisible = false;
            resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
            this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_ActionButton_Click);
            // 
            // toolStrip_Center
            // 
            this.toolStrip_Center.ItemsMargin = new System.Windows.Forms.Padding(6);
            this.toolStrip_Center.ItemsPadding = new System.Windows.Forms.Padding(10, 10, 20, 10);
            this.toolStrip_Center.ItemsWithoutTextPadding = new System.Nullable<System.Windows.Forms.Padding>(new System.Windows.Forms.Padding(10, 10, 10, 10));
            resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
            this.toolStrip_Center.TabStop = false;
            // 
            // panel_Content
            // 
            this.panel_Content.Controls.Add(this.tableLayoutPanel_Main);
            resources.ApplyResources(this.panel_Content, "panel_Content");
            // 
            // toolStrip_Left
            // 
            this.toolStrip_Left.Controls.Add(this.stripButtonTaskFolders_Folder);
            this.toolStrip_Left.Items.Add(this.stripButtonTaskFolders_Folder);
            resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButtonTaskFolders_Folder, 0);
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
            // 
            // text_General_Location
            // 
            this.text_General_Location.AutoselectSuggestion = false;
            this.tableLayoutPanel_Main.SetColumnSpan(this.text_General_Location, 4);
            resources.ApplyResources(this.text_General_Location, "text_General_Location");
            this.text_General_Location.ItemType = MailClient.Storage.Application.ItemType.Appointment;
            this.text_General_Location.Name = "text_General_Location";
            this.text_General_Location.Tag = "advanced";
            this.text_General_Location.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.text_General_Location_TextChanged);
            // 
            // label_Location
            // 
            resources.ApplyResources(this.label_Location, "label_Location");
            this.label_Location.Name = "label_Location";
            this.label_Location.Tag = "advanced";
            // 
            // label_Notes
            // 
            resources.ApplyResources(this.label_Notes, "label_Notes");
            this.label_Notes.Name = "label_Notes";
            this.label_Notes.Tag = "advanced";
            // 
            // text_General_Description
            // 
            this.text_General_Description.BorderStyle = BorderStyle.FixedSingle;
            this.tableLayoutPanel_Main.SetColumnSpan(this.text_General_Description, 4);
            resources.ApplyResources(this.text_General_Description, "text_General_Description");
            this.text_General_Description.Name = "text_General_Description";
            this.text_General_Description.Tag = "advanced";
            this.text_General_Description.UseImageEmoticons = false;
            this.text_General_Description.ShowInsertVariable = false;
            this.text_General_Description.TextBoxMode = true;
            this.text_General_Description.ToolBarCustomizeNeeded += new System.EventHandler(this.text_General_Description_ToolBarCustomizeNeeded);
            this.text_General_Description.ToolBarChanged += new System.EventHandler(this.text_General_Description_ToolBarChanged);
            this.text_General_Description.ToolBarEditContextMenuOpening += new EventHandler<MailClient.UI.Controls.ControlHtmlEditor.ToolBarEditContextMenuOpeningEventArgs>(this.Text_General_Description_ToolBarEditContextMenuOpening);
            // 
            // text_General_Subject
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.text_General_Subject, 4);
            resources.ApplyResources(this.text_General_Subject, "text_General_Subject");
            this.text_General_Subject.Name = "text_General_Subject";
            this.text_General_Subject.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.text_General_Subject_TextChanged);
            // 
            // label_Title
            // 
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.Name = "label_Title";
            // 
            // label_Category
            // 
            resources.ApplyResources(this.label_Category, "label_Category");
            this.label_Category.Name = "label_Category";
            this.label_Category.Tag = "advanced";
            // 
            // combo_General_Category
            // 
            resources.ApplyResources(this.combo_General_Category, "combo_General_Category");
            this.tableLayoutPanel_Main.SetColumnSpan(this.combo_General_Category, 4);
            this.combo_General_Category.Name = "combo_General_Category";
            this.combo_General_Category.SearchMode = false;
            this.combo_General_Category.Tag = "advanced";
            this.combo_General_Category.SelectionChanged += new System.EventHandler<System.EventArgs>(this.itemControl_Changed);
            // 
            // label_Start
            // 
            resources.ApplyResources(this.label_Start, "label_Start");
            this.label_Start.Name = "label_Start";
            // 
            // label_Due
            // 
            resources.ApplyResources(this.label_Due, "label_Due");
            this.label_Due.Name = "label_Due";
            // 
            // date_General_StartDate
            // 
            this.date_General_StartDate.AllowEnterNullValue = true;
            resources.ApplyResources(this.date_General_StartDate, "date_General_StartDate");
            this.date_General_StartDate.DisabledBackColor = SystemColors.ControlLight;
            this.date_General_StartDate.Format = DateTimePickerFormat.Short;
            this.date_General_StartDate.Name = "date_General_StartDate";
            this.date_General_StartDate.NullableValue = new System.Nullable<DateTime>(new System.DateTime(2019, 10, 4, 13, 10, 18, 717));
            this.date_General_StartDate.Value = new System.DateTime(2019, 10, 4, 13, 10, 18, 717);
            this.date_General_StartDate.ValueChanged += new System.EventHandler(this.date_General_StartDate_ValueChanged);
            // 
            // date_General_DueDate
            // 
            this.date_General_DueDate.AllowEnterNullValue = true;
            resources.ApplyResources(this.date_General_DueDate, "date_General_DueDate");
            this.date_General_DueDate.DisabledBackColor = SystemColors.ControlLight;
            this.date_General_DueDate.Format = DateTimePickerFormat.Short;
            this.date_General_DueDate.Name = "date_General_DueDate";
            this.date_General_DueDate.NullableValue = new System.Nullable<DateTime>(new System.DateTime(2019, 10, 4, 13, 10, 18, 722));
            this.date_General_DueDate.Value = new System.DateTime(2019, 10, 4, 13, 10, 18, 722);
            this.date_General_DueDate.ValueChanged += new System.EventHandler(this.date_General_DueDate_ValueChanged);
            // 
            // label_Complete
            // 
            resources.ApplyResources(this.label_Complete, "label_Complete");
            this.label_Complete.Name = "label_Complete";
            // 
            // label_Status
            // 
            resources.ApplyResources(this.label_Status, "label_Status");
            this.label_Status.Name = "label_Status";
            // 
            // numeric_General_Percent
            // 
            resources.ApplyResources(this.numeric_General_Percent, "numeric_General_Percent");
            this.numeric_General_Percent.Editable = true;
            this.numeric_General_Percent.ForeColor = Color.FromArgb(255, 0, 0);
            this.numeric_General_Percent.Name = "numeric_General_Percent";
            this.numeric_General_Percent.Value = 0;
            this.numeric_General_Percent.SelectedIndexChanged += new System.EventHandler(this.numPercent_ValueChanged);
            // 
            // date_General_ReminderTime
            // 
            this.date_General_ReminderTime.AllowEnterNullValue = true;
            resources.ApplyResources(this.date_General_ReminderTime, "date_General_ReminderTime");
            this.date_General_ReminderTime.DisabledBackColor = SystemColors.ControlLight;
            this.date_General_ReminderTime.Format = DateTimePickerFormat.Time;
            this.date_General_ReminderTime.Name = "date_General_ReminderTime";
            this.date_General_ReminderTime.NullableValue = new System.Nullable<DateTime>(new System.DateTime(2019, 10, 4, 13, 10, 18, 778));
            this.date_General_ReminderTime.PopupTimeSelector = true;
            this.date_General_ReminderTime.Value = new System.DateTime(2019, 10, 4, 13, 10, 18, 778);
            this.date_General_ReminderTime.ValueChanged += new System.EventHandler(this.dtReminder_ValueChanged);
            // 
            // date_General_ReminderDate
            // 
            this.date_General_ReminderDate.AllowEnterNullValue = true;
            resources.ApplyResources(this.date_General_ReminderDate, "date_General_ReminderDate");
            this.date_General_ReminderDate.DisabledBackColor = SystemColors.ControlLight;
            this.date_General_ReminderDate.Format = DateTimePickerFormat.Short;
            this.date_General_ReminderDate.Name = "date_General_ReminderDate";
            this.date_General_ReminderDate.NullableValue = new System.Nullable<DateTime>(new System.DateTime(2019, 10, 4, 13, 10, 18, 785));
            this.date_General_ReminderDate.Value = new System.DateTime(2019, 10, 4, 13, 10, 18, 785);
            this.date_General_ReminderDate.ValueChanged += new System.EventHandler(this.dtReminder_ValueChanged);
            // 
            // label_Reminder
            // 
            resources.ApplyResources(this.label_Reminder, "label_Reminder");
            this.label_Reminder.Name = "label_Reminder";
            // 
            // check_Private
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.check_Private, 4);
            resources.ApplyResources(this.check_Private, "check_Private");
            this.check_Private.Name = "check_Private";
            this.check_Private.Tag = "advanced";
            this.check_Private.CheckedChanged += new System.EventHandler(this.itemControl_Changed);
            // 
            // realPosition1
            // 
            this.realPosition1.Parent = this;
            // 
            // tableLayoutPanel_Main
            // 
            resources.ApplyResources(this.tableLayoutPanel_Main, "tableLayoutPanel_Main");
            this.tableLayoutPanel_Main.Controls.Add(this.label_Title, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.text_General_Subject, 1, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Location, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.text_General_Location, 1, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Category, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.combo_General_Category, 1, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Start, 0, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.date_General_StartDate, 1, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Recurrence, 3, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.comboRecurrence, 4, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Due, 0, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.date_General_DueDate, 1, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Status, 3, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.combo_General_Status, 4, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Reminder, 0, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.tableLayoutPanel2, 1, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Complete, 3, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.numeric_General_Percent, 4, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.label_AssignTo, 0, 8);
            this.tableLayoutPanel_Main.Controls.Add(this.tableLayout_Assign, 1, 8);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Attachments, 0, 9);
            this.tableLayoutPanel_Main.Controls.Add(this.controlAttachments, 1, 9);
            this.tableLayoutPanel_Main.Controls.Add(this.toolStripButton_BrowseFiles, 1, 10);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Notes, 0, 11);
            this.tableLayoutPanel_Main.Controls.Add(this.text_General_Description, 1, 11);
            this.tableLayoutPanel_Main.Controls.Add(this.check_Private, 1, 12);
            this.tableLayoutPanel_Main.Controls.Add(this.stripButton_Attachment, 0, 13);
            this.tableLayoutPanel_Main.Controls.Add(this.linkLabel_AdvancedOptions, 1, 13);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            // 
            // label_Recurrence
            // 
            resources.ApplyResources(this.label_Recurrence, "label_Recurrence");
            this.label_Recurrence.Name = "label_Recurrence";
            // 
            // comboRecurrence
            // 
            this.comboRecurrence.BackColor = SystemColors.Control;
            resources.ApplyResources(this.comboRecurrence, "comboRecurrence");
            this.comboRecurrence.Name = "comboRecurrence";
            // 
            // combo_General_Status
            // 
            resources.ApplyResources(this.combo_General_Status, "combo_General_Status");
            this.combo_General_Status.Items.Add(Tasks.UserStatusNotStarted);
            this.combo_General_Status.Items.Add(Tasks.UserStatusInProgress);
            this.combo_General_Status.Items.Add(Tasks.UserStatusCompleted);
            this.combo_General_Status.Items.Add(Tasks.UserStatusDeferred);
            this.combo_General_Status.Items.Add(Tasks.UserStatusWaitingOnSomeoneElse);
            this.combo_General_Status.Name = "combo_General_Status";
            this.combo_General_Status.SelectedIndexChanged += new System.EventHandler(this.cbStatus_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.date_General_ReminderDate, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.date_General_ReminderTime, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.ShowInAutomationContentView = true;
            this.tableLayoutPanel2.ShowInAutomationControlView = true;
            // 
            // label_AssignTo
            // 
            resources.ApplyResources(this.label_AssignTo, "label_AssignTo");
            this.label_AssignTo.Name = "label_AssignTo";
            this.label_AssignTo.Tag = "advanced";
            // 
            // tableLayout_Assign
            // 
            resources.ApplyResources(this.tableLayout_Assign, "tableLayout_Assign");
            this.tableLayoutPanel_Main.SetColumnSpan(this.tableLayout_Assign, 4);
            this.tableLayout_Assign.Controls.Add(this.controlAttendeeTextBox, 0, 0);
            this.tableLayout_Assign.Controls.Add(this.controlDisplayContactContainer, 0, 1);
            this.tableLayout_Assign.Name = "tableLayout_Assign";
            this.tableLayout_Assign.Tag = "advanced";
            // 
            // controlAttendeeTextBox
            // 
            resources.ApplyResources(this.controlAttendeeTextBox, "controlAttendeeTextBox");
            this.controlAttendeeTextBox.DontShowContextMenuIfMouseOutOfPadding = true;
            this.controlAttendeeTextBox.ExpandDistributionListAfterSuggestionSelected = true;
            this.controlAttendeeTextBox.LookupAddressType = MailClient.Accounts.AddressType.Attendees;
            this.controlAttendeeTextBox.Name = "controlAttendeeTextBox";
            this.controlAttendeeTextBox.SelectableTextBlockStyle = TextBlockStyle.RightClickOnly;
            this.controlAttendeeTextBox.ShowOnlineStatuses = false;
            this.controlAttendeeTextBox.Tag = "";
            this.controlAttendeeTextBox.AttendeesAdded += new System.EventHandler<ControlAttendeeTextBox.AttendeesAddedEventArgs>(this.controlAttendeeTextBox_AttendeesAdded);
            this.controlAttendeeTextBox.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.controlAttendeeTextBox_TextChanged);
            // 
            // controlDisplayContactContainer
            // 
            resources.ApplyResources(this.controlDisplayContactContainer, "controlDisplayContactContainer");
            this.controlDisplayContactContainer.Name = "controlDisplayContactContainer";
            this.controlDisplayContactContainer.ControlAdded += new ControlEventHandler(this.controlDisplayContactContainer_ControlAdded);
            this.controlDisplayContactContainer.ControlRemoved += new ControlEventHandler(this.controlDisplayContactContainer_ControlRemoved);
            // 
            // label_Attachments
            // 
            resources.ApplyResources(this.label_Attachments, "label_Attachments");
            this.label_Attachments.Name = "label_Attachments";
            this.label_Attachments.Tag = "";
            // 
            // controlAttachments
            // 
            this.controlAttachments.AllowDrop = true;
            this.tableLayoutPanel_Main.SetColumnSpan(this.controlAttachments, 4);
            resources.ApplyResources(this.controlAttachments, "controlAttachments");
            this.controlAttachments.Name = "controlAttachments";
            this.controlAttachments.Tag = "";
            this.controlAttachments.ItemsChanged += new System.EventHandler(this.controlAttachments_AttachmentsChanged);
            // 
            // toolStripButton_BrowseFiles
            // 
            resources.ApplyResources(this.toolStripButton_BrowseFiles, "toolStripButton_BrowseFiles");
            this.toolStripButton_BrowseFiles.Name = "toolStripButton_BrowseFiles";
            this.toolStripButton_BrowseFiles.Tag = "";
            this.toolStripButton_BrowseFiles.Click += new System.EventHandler(this.toolStripButton_BrowseFiles_Click);
            // 
            // stripButton_Attachment
            // 
            this.stripButton_Attachment.GroupKey = "attachment";
            resources.ApplyResources(this.stripButton_Attachment, "stripButton_Attachment");
            this.stripButton_Attachment.Name = "stripButton_Attachment";
            this.stripButton_Attachment.Style = ButtonDisplayStyle.IconAndText;
            this.stripButton_Attachment.Click += new System.EventHandler(this.stripButton_Attachment_Click);
            // 
            // linkLabel_AdvancedOptions
            // 
            resources.ApplyResources(this.linkLabel_AdvancedOptions, "linkLabel_AdvancedOptions");
            this.tableLayoutPanel_Main.SetColumnSpan(this.linkLabel_AdvancedOptions, 4);
            this.linkLabel_AdvancedOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel_AdvancedOptions.Name = "linkLabel_AdvancedOptions";
            this.linkLabel_AdvancedOptions.TabStop = true;
            this.linkLabel_AdvancedOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AdvancedOptions_LinkClicked);
            // 
            // contextMenuPartStatus
            // 
            this.contextMenuPartStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_PartStatus_Accepted,
            this.menuItem_PartStatus_Declined,
            this.menuItem_PartStatus_Tentative,
            this.menuItem_PartStatus_Completed,
            this.menuItem_PartStatus_InProgress});
            this.contextMenuPartStatus.Name = "contextMenuPartStatus";
            resources.ApplyResources(this.contextMenuPartStatus, "contextMenuPartStatus");
            this.contextMenuPartStatus.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuPartStatus_ItemClicked);
            // 
            // menuItem_PartStatus_Accepted
            // 
            this.menuItem_PartStatus_Accepted.Name = "menuItem_PartStatus_Accepted";
            this.menuItem_PartStatus_Accepted.Tag = "0";
            resources.ApplyResources(this.menuItem_PartStatus_Accepted, "menuItem_PartStatus_Accepted");
            // 
            // menuItem_PartStatus_Declined
            // 
            this.menuItem_PartStatus_Declined.Name = "menuItem_PartStatus_Declined";
            this.menuItem_PartStatus_Declined.Tag = "1";
            resources.ApplyResources(this.menuItem_PartStatus_Declined, "menuItem_PartStatus_Declined");
            // 
            // menuItem_PartStatus_Tentative
            // 
            this.menuItem_PartStatus_Tentative.Name = "menuItem_PartStatus_Tentative";
            this.menuItem_PartStatus_Tentative.Tag = "2";
            resources.ApplyResources(this.menuItem_PartStatus_Tentative, "menuItem_PartStatus_Tentative");
            // 
            // menuItem_PartStatus_Completed
            // 
            this.menuItem_PartStatus_Completed.Name = "menuItem_PartStatus_Completed";
            this.menuItem_PartStatus_Completed.Tag = "3";
            resources.ApplyResources(this.menuItem_PartStatus_Completed, "menuItem_PartStatus_Completed");
            // 
            // menuItem_PartStatus_InProgress
            // 
            this.menuItem_PartStatus_InProgress.Name = "menuItem_PartStatus_InProgress";
            this.menuItem_PartStatus_InProgress.Tag = "4";
            resources.ApplyResources(this.menuItem_PartStatus_InProgress, "menuItem_PartStatus_InProgress");
            // 
            // toolStripItemsLoader_HtmlEditor
            // 
            this.toolStripItemsLoader_HtmlEditor.HiddenItemPosition = ToolStripItemPosition.Right;
            this.toolStripItemsLoader_HtmlEditor.IgnoredGroups = "customize" + ";addMention";
            this.toolStripItemsLoader_HtmlEditor.SettingsKey = "toolStripItems_HtmlEditor";
            // 
            // stripButtonTaskFolders_Folder
            // 
            this.stripButtonTaskFolders_Folder.AllowImageInvert = false;
            resources.ApplyResources(this.stripButtonTaskFolders_Folder, "stripButtonTaskFolders_Folder");
            this.stripButtonTaskFolders_Folder.Name = "stripButtonTaskFolders_Folder";
            this.stripButtonTaskFolders_Folder.NoFolderImage = null;
            this.stripButtonTaskFolders_Folder.SelectedFolder = null;
            this.stripButtonTaskFolders_Folder.FolderChanged += new System.EventHandler(this.stripButtonTaskFolders_Folder_FolderChanged);
            // 
            // menuItem_Menu_Task
            // 
            this.menuItem_Menu_Task.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Menu_Task_Tag,
            this.toolStripSeparator3,
            this.menuItem_Menu_Task_SendEmail,
            this.menuItem_Menu_Task_Reply,
            this.menuItem_Menu_Task_ReplyAll,
            this.menuItem_Menu_Task_Forward,
            this.menuItem_Menu_Task_ForwardAsICal,
            this.toolStripSeparator4,
            this.menuItem_Menu_Task_CopyToFolder,
            this.menuItem_Menu_Task_MoveToFolder,
            this.toolStripSeparator5,
            this.menuItem_Menu_Task_ShowAsIcal,
            this.toolStripSeparator6,
            this.menuItem_Menu_Task_Delete});
            this.menuItem_Menu_Task.Name = "menuItem_Menu_Task";
            resources.ApplyResources(this.menuItem_Menu_Task, "menuItem_Menu_Task");
            // 
            // menuItem_Menu_Task_Tag
            // 
            this.menuItem_Menu_Task_Tag.Name = "menuItem_Menu_Task_Tag";
            resources.ApplyResources(this.menuItem_Menu_Task_Tag, "menuItem_Menu_Task_Tag");
            this.menuItem_Menu_Task_Tag.CategoryNamesChanged += new System.EventHandler(this.MenuItem_Menu_Task_Tag_CategoriesChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuItem_Menu_Task_Reply
            // 
            this.menuItem_Menu_Task_Reply.Name = "menuItem_Menu_Task_Reply";
            resources.ApplyResources(this.menuItem_Menu_Task_Reply, "menuItem_Menu_Task_Reply");
            this.menuItem_Menu_Task_Reply.Click += new System.EventHandler(this.menuItem_Menu_Task_Reply_Click);
            // 
            // menuItem_Menu_Task_ReplyAll
            // 
            this.menuItem_Menu_Task_ReplyAll.Name = "menuItem_Menu_Task_ReplyAll";
            resources.ApplyResources(this.menuItem_Menu_Task_ReplyAll, "menuItem_Menu_Task_ReplyAll");
            this.menuItem_Menu_Task_ReplyAll.Click += new System.EventHandler(this.menuItem_Menu_Task_ReplyAll_Click);
            // 
            // menuItem_Menu_Task_Forward
            // 
            this.menuItem_Menu_Task_Forward.Name = "menuItem_Menu_Task_Forward";
            resources.ApplyResources(this.menuItem_Menu_Task_Forward, "menuItem_Menu_Task_Forward");
            this.menuItem_Menu_Task_Forward.Click += new System.EventHandler(this.menuItem_Menu_Task_Forward_Click);
            // 
            // menuItem_Menu_Task_ForwardAsICal
            // 
            this.menuItem_Menu_Task_ForwardAsICal.Name = "menuItem_Menu_Task_ForwardAsICal";
            resources.ApplyResources(this.menuItem_Menu_Task_ForwardAsICal, "menuItem_Menu_Task_ForwardAsICal");
            this.menuItem_Menu_Task_ForwardAsICal.Click += new System.EventHandler(this.menuItem_Menu_Task_ForwardAsICal_Click);
            // 
            // menuItem_Menu_Task_SendEmail
            // 
            this.menuItem_Menu_Task_SendEmail.Name = "menuItem_Menu_Task_SendEmail";
            resources.ApplyResources(this.menuItem_Menu_Task_SendEmail, "menuItem_Menu_Task_SendEmail");
            this.menuItem_Menu_Task_SendEmail.Click += new System.EventHandler(this.menuItem_Menu_Task_SendEmail_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuItem_Menu_Task_CopyToFolder
            // 
            this.menuItem_Menu_Task_CopyToFolder.Name = "menuItem_Menu_Task_CopyToFolder";
            resources.ApplyResources(this.menuItem_Menu_Task_CopyToFolder, "menuItem_Menu_Task_CopyToFolder");
            this.menuItem_Menu_Task_CopyToFolder.Click += new System.EventHandler(this.menuItem_Menu_Task_CopyToFolder_Click);
            // 
            // menuItem_Menu_Task_MoveToFolder
            // 
            this.menuItem_Menu_Task_MoveToFolder.Name = "menuItem_Menu_Task_MoveToFolder";
            resources.ApplyResources(this.menuItem_Menu_Task_MoveToFolder, "menuItem_Menu_Task_MoveToFolder");
            this.menuItem_Menu_Task_MoveToFolder.Click += new System.EventHandler(this.menuItem_Menu_Task_MoveToFolder_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuItem_Menu_Task_ShowAsIcal
            // 
            this.menuItem_Menu_Task_ShowAsIcal.Name = "menuItem_Menu_Task_ShowAsIcal";
            resources.ApplyResources(this.menuItem_Menu_Task_ShowAsIcal, "menuItem_Menu_Task_ShowAsIcal");
            this.menuItem_Menu_Task_ShowAsIcal.Click += new System.EventHandler(this.menuItem_Menu_Task_ShowAsIcal_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // menuItem_Menu_Task_Delete
            // 
            this.menuItem_Menu_Task_Delete.Name = "menuItem_Menu_Task_Delete";
            resources.ApplyResources(this.menuItem_Menu_Task_Delete, "menuItem_Menu_Task_Delete");
            this.menuItem_Menu_Task_Delete.Click += new System.EventHandler(this.menuItem_Menu_Task_Delete_Click);
            // 
            // menuItem_Menu_File
            // 
            this.menuItem_Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Menu_File_Save,
            this.menuItem_Menu_File_SaveAs,
            this.toolStripSeparator1,
            this.menuItem_Menu_File_Print,
            this.toolStripSeparator2,
            this.menuItem_Menu_File_Close});
            this.menuItem_Menu_File.Name = "menuItem_Menu_File";
            resources.ApplyResources(this.menuItem_Menu_File, "menuItem_Menu_File");
            // 
            // menuItem_Menu_File_Save
            // 
            this.menuItem_Menu_File_Save.Name = "menuItem_Menu_File_Save";
            resources.ApplyResources(this.menuItem_Menu_File_Save, "menuItem_Menu_File_Save");
            this.menuItem_Menu_File_Save.Click += new System.EventHandler(this.menuItem_Menu_File_Save_Click);
            // 
            // menuItem_Menu_File_SaveAs
            // 
            this.menuItem_Menu_File_SaveAs.Name = "menuItem_Menu_File_SaveAs";
            resources.ApplyResources(this.menuItem_Menu_File_SaveAs, "menuItem_Menu_File_SaveAs");
            this.menuItem_Menu_File_SaveAs.Click += new System.EventHandler(this.menuItem_Menu_File_SaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItem_Menu_File_Print
            // 
            this.menuItem_Menu_File_Print.Name = "menuItem_Menu_File_Print";
            resources.ApplyResources(this.menuItem_Menu_File_Print, "menuItem_Menu_File_Print");
            this.menuItem_Menu_File_Print.Click += new System.EventHandler(this.menuItem_Menu_File_Print_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuItem_Menu_File_Close
            // 
            this.menuItem_Menu_File_Close.Name = "menuItem_Menu_File_Close";
            resources.ApplyResources(this.menuItem_Menu_File_Close, "menuItem_Menu_File_Close");
            this.menuItem_Menu_File_Close.Click += new System.EventHandler(this.menuItem_Menu_File_Close_Click);
            // 
            // menuItem_Menu_Tools
            // 
            this.menuItem_Menu_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Menu_Tools_SpellCheckLanguage,
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck,
            this.menuItem_Menu_Tools_CheckSpelling,
            this.menuItem_Menu_Tools_NextMisspelled,
            this.menuItem_Menu_Tools_MarkAllMisspelled,
            this.separator_Menu_Tools_Translate,
            this.menuItem_Menu_Tools_Translate});
            this.menuItem_Menu_Tools.Name = "menuItem_Menu_Tools";
            resources.ApplyResources(this.menuItem_Menu_Tools, "menuItem_Menu_Tools");
            // 
            // menuItem_Menu_Tools_SpellCheckLanguage
            // 
            this.menuItem_Menu_Tools_SpellCheckLanguage.Name = "menuItem_Menu_Tools_SpellCheckLanguage";
            resources.ApplyResources(this.menuItem_Menu_Tools_SpellCheckLanguage, "menuItem_Menu_Tools_SpellCheckLanguage");
            // 
            // menuItem_Menu_Tools_UseAutomaticSpellCheck
            // 
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck.Name = "menuItem_Menu_Tools_UseAutomaticSpellCheck";
            resources.ApplyResources(this.menuItem_Menu_Tools_UseAutomaticSpellCheck, "menuItem_Menu_Tools_UseAutomaticSpellCheck");
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck.Click += new System.EventHandler(this.menuItem_Menu_Tools_UseAutomaticSpellCheck_Click);
            // 
            // menuItem_Menu_Tools_CheckSpelling
            // 
            this.menuItem_Menu_Tools_CheckSpelling.Name = "menuItem_Menu_Tools_CheckSpelling";
            resources.ApplyResources(this.menuItem_Menu_Tools_CheckSpelling, "menuItem_Menu_Tools_CheckSpelling");
            this.menuItem_Menu_Tools_CheckSpelling.Click += new System.EventHandler(this.menuItem_Menu_Tools_CheckSpelling_Click);
            // 
            // menuItem_Menu_Tools_NextMisspelled
            // 
            this.menuItem_Menu_Tools_NextMisspelled.Name = "menuItem_Menu_Tools_NextMisspelled";
            resources.ApplyResources(this.menuItem_Menu_Tools_NextMisspelled, "menuItem_Menu_Tools_NextMisspelled");
            this.menuItem_Menu_Tools_NextMisspelled.Click += new System.EventHandler(this.menuItem_Menu_Tools_NextMisspelled_Click);
            // 
            // menuItem_Menu_Tools_MarkAllMisspelled
            // 
            this.menuItem_Menu_Tools_MarkAllMisspelled.Name = "menuItem_Menu_Tools_MarkAllMisspelled";
            resources.ApplyResources(this.menuItem_Menu_Tools_MarkAllMisspelled, "menuItem_Menu_Tools_MarkAllMisspelled");
            this.menuItem_Menu_Tools_MarkAllMisspelled.Click += new System.EventHandler(this.menuItem_Menu_Tools_MarkAllMisspelled_Click);
            // 
            // separator_Menu_Tools_Translate
            // 
            this.separator_Menu_Tools_Translate.Name = "separator_Menu_Tools_Translate";
            resources.ApplyResources(this.separator_Menu_Tools_Translate, "separator_Menu_Tools_Translate");
            // 
            // menuItem_Menu_Tools_Translate
            // 
            this.menuItem_Menu_Tools_Translate.Name = "menuItem_Menu_Tools_Translate";
            resources.ApplyResources(this.menuItem_Menu_Tools_Translate, "menuItem_Menu_Tools_Translate");
            this.menuItem_Menu_Tools_Translate.Click += new System.EventHandler(this.menuItem_Menu_Tools_Translate_Click);
            // 
            // controlToolStrip_Caption
            // 
            resources.ApplyResources(this.controlToolStrip_Caption, "controlToolStrip_Caption");
            this.controlToolStrip_Caption.Controls.Add(this.toolStripButton_Menu);
            this.controlToolStrip_Caption.Items.Add(this.toolStripButton_Menu);
            this.controlToolStrip_Caption.Name = "controlToolStrip_Caption";
            this.controlToolStrip_Caption.MoreButtonKind = MoreButtonVisibility.CurrentStateDependent;
            // 
            // toolStripButton_Menu
            // 
            this.toolStripButton_Menu.DropDownArrowVisible = false;
            this.toolStripButton_Menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Menu_File,
            this.menuItem_Menu_Task,
            this.menuItem_Menu_Tools});
            resources.ApplyResources(this.toolStripButton_Menu, "toolStripButton_Menu");
            this.toolStripButton_Menu.Name = "toolStripButton_Menu";
            this.toolStripButton_Menu.Style = ButtonDisplayStyle.IconAndText;
            this.toolStripButton_Menu.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.toolStripButton_Menu_DropDownOpening);
            // 
            // stripButton_Signatures
            // 
            this.stripButton_Signatures.DropDownSplit = false;
            this.stripButton_Signatures.GroupKey = "signQuick";
            resources.ApplyResources(this.stripButton_Signatures, "stripButton_Signatures");
            this.stripButton_Signatures.Name = "stripButton_Signatures";
            this.stripButton_Signatures.Style = ButtonDisplayStyle.IconAndText;
            // 
            // stripButton_QuickTexts
            // 
            this.stripButton_QuickTexts.DropDownSplit = false;
            this.stripButton_QuickTexts.GroupKey = "signQuick";
            resources.ApplyResources(this.stripButton_QuickTexts, "stripButton_QuickTexts");
            this.stripButton_QuickTexts.Name = "stripButton_QuickTexts";
            this.stripButton_QuickTexts.Style = ButtonDisplayStyle.IconAndText;
            // 
            // stripSeparator_SignaturesQuickTexts
            // 
            this.stripSeparator_SignaturesQuickTexts.GroupKey = "signQuick";
            resources.ApplyResources(this.stripSeparator_SignaturesQuickTexts, "stripSeparator_SignaturesQuickTexts");
            this.stripSeparator_SignaturesQuickTexts.Name = "stripSeparator_SignaturesQuickTexts";
            // 
            // formTask
            // 
            this.AcceptButton = this.stripButton_ActionButton;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.CaptionToolStrip = this.controlToolStrip_Caption;
            this.ShowIcon = false;
            this.Controls.Add(this.controlToolStrip_Caption);
            this.IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
            this.KeyPreview = true;
            this.Name = "formTask";
            this.realPosition1.SetRestoreLocation(this, true);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formTask_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formTask_FormClosed);
            this.Controls.SetChildIndex(this.panel_Content, 0);
            this.Controls.SetChildIndex(this.controlToolStrip_Caption, 0);
            this.panel_Content.ResumeLayout(false);
            this.toolStrip_Left.ResumeLayout(false);
            this.toolStrip_Left.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.realPosition1)).EndInit();
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.tableLayoutPanel_Main.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayout_Assign.ResumeLayout(false);
            this.tableLayout_Assign.PerformLayout();
            this.contextMenuPartStatus.ResumeLayout(false);
            this.controlToolStrip_Caption.ResumeLayout(false);
            this.controlToolStrip_Caption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

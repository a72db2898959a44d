namespace MailClient.UI.Forms
{
    public partial class wizardInitial : BorderlessBaseForm, MailClient.UI.Controls.IAccountConfigurationSource
    {
        private void InitializeComponentPart3()
        {
            var resources_wizardInitial = new System.ComponentModel.ComponentResourceManager(typeof(wizardInitial));
            this.label_Incoming_IncomingServer.Name = "label_Incoming_IncomingServer";
            resources_wizardInitial.ApplyResources(this.text_Incoming_Server, "text_Incoming_Server");
            this.text_Incoming_Server.Name = "text_Incoming_Server";
            this.text_Incoming_Server.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.incomingServer_PropertyChanged);
            resources_wizardInitial.ApplyResources(this.separatorBox_Incoming_Authentication, "separatorBox_Incoming_Authentication");
            this.separatorBox_Incoming_Authentication.BoxStyle = Common.UI.Controls.SeparatorBox.Style.Surround;
            this.separatorBox_Incoming_Authentication.Controls.Add(this.tableLayoutPanelEx6);
            this.separatorBox_Incoming_Authentication.Name = "separatorBox_Incoming_Authentication";
            resources_wizardInitial.ApplyResources(this.tableLayoutPanelEx6, "tableLayoutPanelEx6");
            this.tableLayoutPanelEx6.Controls.Add(this.label_Incoming_EnterUserName, 0, 0);
            this.tableLayoutPanelEx6.Controls.Add(this.label_Incoming_UserName, 0, 1);
            this.tableLayoutPanelEx6.Controls.Add(this.text_Incoming_UserName, 1, 1);
            this.tableLayoutPanelEx6.Controls.Add(this.label_Incoming_Password, 0, 2);
            this.tableLayoutPanelEx6.Controls.Add(this.text_Incoming_Password, 1, 2);
            this.tableLayoutPanelEx6.Name = "tableLayoutPanelEx6";
            resources_wizardInitial.ApplyResources(this.label_Incoming_EnterUserName, "label_Incoming_EnterUserName");
            this.tableLayoutPanelEx6.SetColumnSpan(this.label_Incoming_EnterUserName, 2);
            this.label_Incoming_EnterUserName.Name = "label_Incoming_EnterUserName";
            resources_wizardInitial.ApplyResources(this.label_Incoming_UserName, "label_Incoming_UserName");
            this.label_Incoming_UserName.Name = "label_Incoming_UserName";
            resources_wizardInitial.ApplyResources(this.text_Incoming_UserName, "text_Incoming_UserName");
            this.text_Incoming_UserName.Name = "text_Incoming_UserName";
            this.text_Incoming_UserName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.incomingServer_PropertyChanged);
            resources_wizardInitial.ApplyResources(this.label_Incoming_Password, "label_Incoming_Password");
            this.label_Incoming_Password.Name = "label_Incoming_Password";
            resources_wizardInitial.ApplyResources(this.text_Incoming_Password, "text_Incoming_Password");
            this.text_Incoming_Password.Name = "text_Incoming_Password";
            this.text_Incoming_Password.UseSystemPasswordChar = true;
            this.text_Incoming_Password.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.incomingServer_PropertyChanged);
            // 
            // identityWizardPage
            // 
            this.identityWizardPage.ContentControl = this.tableLayoutPanel_Identity;
            this.identityWizardPage.Controls.Add(this.tableLayoutPanel_Identity);
            resources_wizardInitial.ApplyResources(this.identityWizardPage, "identityWizardPage");
            this.identityWizardPage.Name = "identityWizardPage";
            this.identityWizardPage.Tag = "";
            this.identityWizardPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.identityWizardPage_CloseFromBack);
            this.identityWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.identityWizardPage_CloseFromNext);
            this.identityWizardPage.ShowFromBack += new System.EventHandler(this.identityWizardPage_ShowFromBack);
            this.identityWizardPage.ShowFromNext += new System.EventHandler(this.identityWizardPage_ShowFromNext);
            // 
            // tableLayoutPanel_Identity
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanel_Identity, "tableLayoutPanel_Identity");
            this.tableLayoutPanel_Identity.Controls.Add(this.label_Identity_EnterLoginInfo, 0, 0);
            this.tableLayoutPanel_Identity.Controls.Add(this.label_Identity, 0, 1);
            this.tableLayoutPanel_Identity.Controls.Add(this.text_Identity_Email, 1, 1);
            this.tableLayoutPanel_Identity.Controls.Add(this.label_Identity_Password, 0, 3);
            this.tableLayoutPanel_Identity.Controls.Add(this.text_Identity_Password, 1, 3);
            this.tableLayoutPanel_Identity.Name = "tableLayoutPanel_Identity";
            // 
            // label_Identity_EnterLoginInfo
            // 
            resources_wizardInitial.ApplyResources(this.label_Identity_EnterLoginInfo, "label_Identity_EnterLoginInfo");
            this.tableLayoutPanel_Identity.SetColumnSpan(this.label_Identity_EnterLoginInfo, 2);
            this.label_Identity_EnterLoginInfo.Name = "label_Identity_EnterLoginInfo";
            // 
            // label_Identity
            // 
            resources_wizardInitial.ApplyResources(this.label_Identity, "label_Identity");
            this.label_Identity.Name = "label_Identity";
            // 
            // text_Identity_Email
            // 
            resources_wizardInitial.ApplyResources(this.text_Identity_Email, "text_Identity_Email");
            this.text_Identity_Email.Name = "text_Identity_Email";
            this.text_Identity_Email.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.identity_PropertyChanged);
            // 
            // label_Identity_Password
            // 
            resources_wizardInitial.ApplyResources(this.label_Identity_Password, "label_Identity_Password");
            this.label_Identity_Password.Name = "label_Identity_Password";
            // 
            // text_Identity_Password
            // 
            resources_wizardInitial.ApplyResources(this.text_Identity_Password, "text_Identity_Password");
            this.text_Identity_Password.Name = "text_Identity_Password";
            this.text_Identity_Password.UseSystemPasswordChar = true;
            // 
            // accountTypeWizardPage
            // 
            this.accountTypeWizardPage.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.accountTypeWizardPage.Controls.Add(this.tableLayoutPanelEx7);
            resources_wizardInitial.ApplyResources(this.accountTypeWizardPage, "accountTypeWizardPage");
            this.accountTypeWizardPage.Name = "accountTypeWizardPage";
            this.accountTypeWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.accountTypeWizardPage_CloseFromNext);
            this.accountTypeWizardPage.ShowFromBack += new System.EventHandler(this.accountTypeWizardPage_ShowFromBack);
            this.accountTypeWizardPage.ShowFromNext += new System.EventHandler(this.accountTypeWizardPage_ShowFromNext);
            // 
            // tableLayoutPanelEx7
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanelEx7, "tableLayoutPanelEx7");
            this.tableLayoutPanelEx7.Controls.Add(this.expandablePanelContainer_AccountType, 0, 0);
            this.tableLayoutPanelEx7.Name = "tableLayoutPanelEx7";
            // 
            // expandablePanelContainer_AccountType
            // 
            this.expandablePanelContainer_AccountType.Controls.Add(this.expandablePanelAutodiscover);
            this.expandablePanelContainer_AccountType.Controls.Add(this.expandablePanelMail);
            this.expandablePanelContainer_AccountType.Controls.Add(this.expandablePanelChat);
            this.expandablePanelContainer_AccountType.Controls.Add(this.expandablePanelCalendar);
            this.expandablePanelContainer_AccountType.Controls.Add(this.expandablePanelContacts);
            resources_wizardInitial.ApplyResources(this.expandablePanelContainer_AccountType, "expandablePanelContainer_AccountType");
            this.expandablePanelContainer_AccountType.ExpandablePanels.Add(this.expandablePanelAutodiscover);
            this.expandablePanelContainer_AccountType.ExpandablePanels.Add(this.expandablePanelMail);
            this.expandablePanelContainer_AccountType.ExpandablePanels.Add(this.expandablePanelChat);
            this.expandablePanelContainer_AccountType.ExpandablePanels.Add(this.expandablePanelCalendar);
            this.expandablePanelContainer_AccountType.ExpandablePanels.Add(this.expandablePanelContacts);
            this.expandablePanelContainer_AccountType.Name = "expandablePanelContainer_AccountType";
            // 
            // expandablePanelAutodiscover
            // 
            resources_wizardInitial.ApplyResources(this.expandablePanelAutodiscover, "expandablePanelAutodiscover");
            this.expandablePanelAutodiscover.Expanded = true;
            this.expandablePanelAutodiscover.Name = "expandablePanelAutodiscover";
            this.expandablePanelAutodiscover.StartAutodiscover += new System.EventHandler(this.expandablePanelAutodiscover_StartAutodiscover);
            this.expandablePanelAutodiscover.StopAutodiscover += new System.EventHandler(this.expandablePanelAutodiscover_StopAutodiscover);
            this.expandablePanelAutodiscover.ManualConfiguration += new System.EventHandler(this.expandablePanelAutodiscover_ManualConfiguration);
            // 
            // expandablePanelMail
            // 
            resources_wizardInitial.ApplyResources(this.expandablePanelMail, "expandablePanelMail");
            this.expandablePanelMail.Name = "expandablePanelMail";
            this.expandablePanelMail.OptionDoubleClicked += new System.EventHandler(this.expandablePanel_OptionDoubleClicked);
            // 
            // expandablePanelChat
            // 
            resources_wizardInitial.ApplyResources(this.expandablePanelChat, "expandablePanelChat");
            this.expandablePanelChat.Name = "expandablePanelChat";
            this.expandablePanelChat.OptionDoubleClicked += new System.EventHandler(this.expandablePanel_OptionDoubleClicked);
            // 
            // expandablePanelCalendar
            // 
            resources_wizardInitial.ApplyResources(this.expandablePanelCalendar, "expandablePanelCalendar");
            this.expandablePanelCalendar.Name = "expandablePanelCalendar";
            this.expandablePanelCalendar.OptionDoubleClicked += new System.EventHandler(this.expandablePanel_OptionDoubleClicked);
            // 
            // expandablePanelContacts
            // 
            resources_wizardInitial.ApplyResources(this.expandablePanelContacts, "expandablePanelContacts");
            this.expandablePanelContacts.Name = "expandablePanelContacts";
            this.expandablePanelContacts.OptionDoubleClicked += new System.EventHandler(this.expandablePanel_OptionDoubleClicked);
            // 
            // betterConfigurationWizardPage
            // 
            resources_wizardInitial.ApplyResources(this.betterConfigurationWizardPage, "betterConfigurationWizardPage");
            this.betterConfigurationWizardPage.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.betterConfigurationWizardPage.Controls.Add(this.tableLayout_BetterConfiguration);
            this.betterConfigurationWizardPage.IsFinishPage = true;
            this.betterConfigurationWizardPage.Name = "betterConfigurationWizardPage";
            this.betterConfigurationWizardPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.betterConfigurationWizardPage_CloseFromBack);
            this.betterConfigurationWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.betterConfigurationWizardPage_CloseFromNext);
            this.betterConfigurationWizardPage.ShowFromNext += new System.EventHandler(this.betterConfigurationWizardPage_ShowFromNext);
            // 
            // tableLayout_BetterConfiguration
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_BetterConfiguration, "tableLayout_BetterConfiguration");
            this.tableLayout_BetterConfiguration.Controls.Add(this.label_BetterConfiguration_Description, 0, 0);
            this.tableLayout_BetterConfiguration.Controls.Add(this.group_BetterConfiguration_PopImap, 0, 1);
            this.tableLayout_BetterConfiguration.Controls.Add(this.label_BetterConfiguration_Services, 0, 2);
            this.tableLayout_BetterConfiguration.Controls.Add(this.dataGrid_BetterConfiguration_Services, 0, 3);
            this.tableLayout_BetterConfiguration.Name = "tableLayout_BetterConfiguration";
            // 
            // label_BetterConfiguration_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_BetterConfiguration_Description, "label_BetterConfiguration_Description");
            this.label_BetterConfiguration_Description.Name = "label_BetterConfiguration_Description";
            // 
            // group_BetterConfiguration_PopImap
            // 
            this.group_BetterConfiguration_PopImap.Controls.Add(this.radio_BetterConfiguration_Pop3);
            this.group_BetterConfiguration_PopImap.Controls.Add(this.radio_BetterConfiguration_Imap);
            this.group_BetterConfiguration_PopImap.Controls.Add(this.label_BetterConfiguration_AccountType);
            resources_wizardInitial.ApplyResources(this.group_BetterConfiguration_PopImap, "group_BetterConfiguration_PopImap");
            this.group_BetterConfiguration_PopImap.Name = "group_BetterConfiguration_PopImap";
            this.group_BetterConfiguration_PopImap.TabStop = false;
            // 
            // radio_BetterConfiguration_Pop3
            // 
            resources_wizardInitial.ApplyResources(this.radio_BetterConfiguration_Pop3, "radio_BetterConfiguration_Pop3");
            this.radio_BetterConfiguration_Pop3.Name = "radio_BetterConfiguration_Pop3";
            // 
            // radio_BetterConfiguration_Imap
            // 
            this.radio_BetterConfiguration_Imap.Checked = true;
            resources_wizardInitial.ApplyResources(this.radio_BetterConfiguration_Imap, "radio_BetterConfiguration_Imap");
            this.radio_BetterConfiguration_Imap.Name = "radio_BetterConfiguration_Imap";
            // 
            // label_BetterConfiguration_AccountType
            // 
            resources_wizardInitial.ApplyResources(this.label_BetterConfiguration_AccountType, "label_BetterConfiguration_AccountType");
            this.label_BetterConfiguration_AccountType.Name = "label_BetterConfiguration_AccountType";
            // 
            // label_BetterConfiguration_Services
            // 
            resources_wizardInitial.ApplyResources(this.label_BetterConfiguration_Services, "label_BetterConfiguration_Services");
            this.label_BetterConfiguration_Services.Name = "label_BetterConfiguration_Services";
            // 
            // dataGrid_BetterConfiguration_Services
            // 
            this.dataGrid_BetterConfiguration_Services.AutomaticallyResizeColumnsToFit = true;
            this.dataGrid_BetterConfiguration_Services.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources_wizardInitial.ApplyResources(this.dataGrid_BetterConfiguration_Services, "dataGrid_BetterConfiguration_Services");
            this.dataGrid_BetterConfiguration_Services.Name = "dataGrid_BetterConfiguration_Services";
            this.dataGrid_BetterConfiguration_Services.ShowColumnHeader = false;
            this.dataGrid_BetterConfiguration_Services.CellClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_BetterConfiguration_CellClicked);
            this.dataGrid_BetterConfiguration_Services.CellDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_BetterConfiguration_CellDoubleClicked);
            this.dataGrid_BetterConfiguration_Services.CellNeedImage += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.DataGrid_BetterConfiguration_Services_CellNeedImage);
            this.dataGrid_BetterConfiguration_Services.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid_BetterConfiguration_KeyDown);
            // 
            // accountsMigrationWizardPage
            // 
            this.accountsMigrationWizardPage.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.accountsMigrationWizardPage.Controls.Add(this.tableLayout_AccountsMigration);
            resources_wizardInitial.ApplyResources(this.accountsMigrationWizardPage, "accountsMigrationWizardPage");
            this.accountsMigrationWizardPage.IsFinishPage = true;
            this.accountsMigrationWizardPage.Name = "accountsMigrationWizardPage";
            this.accountsMigrationWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.accountsMigrationWizardPage_CloseFromNext);
            // 
            // tableLayout_AccountsMigration
            // 
            this.tableLayout_AccountsMigration.Controls.Add(this.label_Migration_Instructions, 0, 0);
            this.tableLayout_AccountsMigration.Controls.Add(this.controlDataGrid_Migration_Accounts, 0, 1);
            this.tableLayout_AccountsMigration.Controls.Add(this.check_Migration_ImportSettings, 0, 2);
            this.tableLayout_AccountsMigration.Controls.Add(this.check_Migration_ImportRules, 0, 3);
            resources_wizardInitial.ApplyResources(this.tableLayout_AccountsMigration, "tableLayout_AccountsMigration");
            this.tableLayout_AccountsMigration.Name = "tableLayout_AccountsMigration";
            // 
            // label_Migration_Instructions
            // 
            resources_wizardInitial.ApplyResources(this.label_Migration_Instructions, "label_Migration_Instructions");
            this.label_Migration_Instructions.Name = "label_Migration_Instructions";
            // 
            // controlDataGrid_Migration_Accounts
            // 
            resources_wizardInitial.ApplyResources(this.controlDataGrid_Migration_Accounts, "controlDataGrid_Migration_Accounts");
            this.controlDataGrid_Migration_Accounts.AutomaticallyResizeColumnsToFit = true;
            this.controlDataGrid_Migration_Accounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlDataGrid_Migration_Accounts.ContentTooltipMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.CellHasFullContent;
            this.controlDataGrid_Migration_Accounts.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.ReadOnly;
            this.controlDataGrid_Migration_Accounts.FullRowSelect = true;
            this.controlDataGrid_Migration_Accounts.HideSelection = true;
            this.controlDataGrid_Migration_Accounts.Name = "controlDataGrid_Migration_Accounts";
            this.controlDataGrid_Migration_Accounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.controlDataGrid_OutlookMigration_Accounts_KeyDown);
            // 
            // check_Migration_ImportSettings
            // 
            this.check_Migration_ImportSettings.Checked = true;
            this.check_Migration_ImportSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            resources_wizardInitial.ApplyResources(this.check_Migration_ImportSettings, "check_Migration_ImportSettings");
            this.check_Migration_ImportSettings.Name = "check_Migration_ImportSettings";
            // 
            // check_Migration_ImportRules
            // 
            this.check_Migration_ImportRules.Checked = true;
            this.check_Migration_ImportRules.CheckState = System.Windows.Forms.CheckState.Checked;
            resources_wizardInitial.ApplyResources(this.check_Migration_ImportRules, "check_Migration_ImportRules");
            this.check_Migration_ImportRules.Name = "check_Migration_ImportRules";
            // 
            // migrationWizardPage
            // 
            resources_wizardInitial.ApplyResources(this.migrationWizardPage, "migrationWizardPage");
            this.migrationWizardPage.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.migrationWizardPage.Controls.Add(this.tableLayoutPanel2);
            this.migrationWizardPage.Name = "migrationWizardPage";
            this.migrationWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.migrationWizardPage_CloseFromNext);
            // 
            // tableLayoutPanel2
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label_Migration_Caption, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.controlMigrationList, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label_Migration_Caption
            // 
            resources_wizardInitial.ApplyResources(this.label_Migration_Caption, "label_Migration_Caption");
            this.label_Migration_Caption.Name = "label_Migration_Caption";
            // 
            // controlMigrationList
            // 
            this.controlMigrationList.CardSelectedInactiveBackground = System.Drawing.SystemColors.Control;
            this.controlMigrationList.CardSize = new System.Drawing.Size(160, 160);
            resources_wizardInitial.ApplyResources(this.controlMigrationList, "controlMigrationList");
            this.controlMigrationList.ImageSize = new System.Drawing.Size(75, 75);
            this.controlMigrationList.Name = "controlMigrationList";
            this.controlMigrationList.ItemDoubleClicked += new System.EventHandler(this.controlMigrationList_ItemDoubleClicked);
            // 
            // pgpCreateWizardPage
            // 
            resources_wizardInitial.ApplyResources(this.pgpCreateWizardPage, "pgpCreateWizardPage");
            this.pgpCreateWizardPage.ContentControl = ((System.Windows.Forms.Control)(this.tableLayout_CreatePgp));
            this.pgpCreateWizardPage.Controls.Add(this.tableLayout_CreatePgp);
            this.pgpCreateWizardPage.Name = "pgpCreateWizardPage";
            this.pgpCreateWizardPage.Tag = "security";
            this.pgpCreateWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.pgpCreateWizardPage_CloseFromNext);
            this.pgpCreateWizardPage.ShowFromBack += new System.EventHandler(this.pgpWizardPage_ClearCertificate);
            this.pgpCreateWizardPage.ShowFromNext += new System.EventHandler(this.pgpWizardPage_ClearCertificate);
            // 
            // tableLayout_CreatePgp
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_CreatePgp, "tableLayout_CreatePgp");
            this.tableLayout_CreatePgp.Controls.Add(this.label_CreatePgp_Description, 0, 1);
            this.tableLayout_CreatePgp.Controls.Add(this.linkLabel_CreatePgp_LearnMore, 0, 2);
            this.tableLayout_CreatePgp.Controls.Add(this.label_CreatePgp_Password, 0, 3);
            this.tableLayout_CreatePgp.Controls.Add(this.textBox_CreatePgp_Password, 1, 3);
            this.tableLayout_CreatePgp.Controls.Add(this.label_CreatePgp_ConfirmPassword, 0, 4);
            this.tableLayout_CreatePgp.Controls.Add(this.textBox_CreatePgp_ConfirmPassword, 1, 4);
            this.tableLayout_CreatePgp.Controls.Add(this.label_CreatePgp_PasswordNote, 1, 6);
            this.tableLayout_CreatePgp.Controls.Add(this.label_CreatePgp_Keysize, 0, 7);
            this.tableLayout_CreatePgp.Controls.Add(this.comboBoxWithDataGrid_CreatePgp_Keysize, 1, 7);
            this.tableLayout_CreatePgp.Controls.Add(this.linkLabel_CreatePgp_WhatsThis, 2, 7);
            this.tableLayout_CreatePgp.Name = "tableLayout_CreatePgp";
            // 
            // label_CreatePgp_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_CreatePgp_Description, "label_CreatePgp_Description");
            this.tableLayout_CreatePgp.SetColumnSpan(this.label_CreatePgp_Description, 3);
            this.label_CreatePgp_Description.Name = "label_CreatePgp_Description";
            // 
            // linkLabel_CreatePgp_LearnMore
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_CreatePgp_LearnMore, "linkLabel_CreatePgp_LearnMore");
            this.tableLayout_CreatePgp.SetColumnSpan(this.linkLabel_CreatePgp_LearnMore, 3);
            this.linkLabel_CreatePgp_LearnMore.Name = "linkLabel_CreatePgp_LearnMore";
            this.linkLabel_CreatePgp_LearnMore.TabStop = true;
            this.linkLabel_CreatePgp_LearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_CreatePgp_LearnMore_LinkClicked);
            // 
            // label_CreatePgp_Password
            // 
            resources_wizardInitial.ApplyResources(this.label_CreatePgp_Password, "label_CreatePgp_Password");
            this.label_CreatePgp_Password.Name = "label_CreatePgp_Password";
            // 
            // textBox_CreatePgp_Password
            // 
            this.tableLayout_CreatePgp.SetColumnSpan(this.textBox_CreatePgp_Password, 2);
            resources_wizardInitial.ApplyResources(this.textBox_CreatePgp_Password, "textBox_CreatePgp_Password");
            this.textBox_CreatePgp_Password.Name = "textBox_CreatePgp_Password";
            this.textBox_CreatePgp_Password.UseSystemPasswordChar = true;
            // 
            // label_CreatePgp_ConfirmPassword
            // 
            resources_wizardInitial.ApplyResources(this.label_CreatePgp_ConfirmPassword, "label_CreatePgp_ConfirmPassword");
            this.label_CreatePgp_ConfirmPassword.Name = "label_CreatePgp_ConfirmPassword";
            // 
            // textBox_CreatePgp_ConfirmPassword
            // 
            this.tableLayout_CreatePgp.SetColumnSpan(this.textBox_CreatePgp_ConfirmPassword, 2);
            resources_wizardInitial.ApplyResources(this.textBox_CreatePgp_ConfirmPassword, "textBox_CreatePgp_ConfirmPassword");
            this.textBox_CreatePgp_ConfirmPassword.Name = "textBox_CreatePgp_ConfirmPassword";
            this.textBox_CreatePgp_ConfirmPassword.UseSystemPasswordChar = true;
            // 
            // label_CreatePgp_PasswordNote
            // 
            resources_wizardInitial.ApplyResources(this.label_CreatePgp_PasswordNote, "label_CreatePgp_PasswordNote");
            this.tableLayout_CreatePgp.SetColumnSpan(this.label_CreatePgp_PasswordNote, 2);
            this.label_CreatePgp_PasswordNote.Name = "label_CreatePgp_PasswordNote";
            // 
            // label_CreatePgp_Keysize
            // 
            resources_wizardInitial.ApplyResources(this.label_CreatePgp_Keysize, "label_CreatePgp_Keysize");
            this.label_CreatePgp_Keysize.Name = "label_CreatePgp_Keysize";
            // 
            // comboBoxWithDataGrid_CreatePgp_Keysize
            // 
            this.comboBoxWithDataGrid_CreatePgp_Keysize.Items.Add(resources_wizardInitial.GetString("comboBoxWithDataGrid_CreatePgp_Keysize.Items"));
            this.comboBoxWithDataGrid_CreatePgp_Keysize.Items.Add(resources_wizardInitial.GetString("comboBoxWithDataGrid_CreatePgp_Keysize.Items1"));
            resources_wizardInitial.ApplyResources(this.comboBoxWithDataGrid_CreatePgp_Keysize, "comboBoxWithDataGrid_CreatePgp_Keysize");
            this.comboBoxWithDataGrid_CreatePgp_Keysize.Name = "comboBoxWithDataGrid_CreatePgp_Keysize";
            this.comboBoxWithDataGrid_CreatePgp_Keysize.SelectedIndex = 0;
            // 
            // linkLabel_CreatePgp_WhatsThis
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_CreatePgp_WhatsThis, "linkLabel_CreatePgp_WhatsThis");
            this.linkLabel_CreatePgp_WhatsThis.Name = "linkLabel_CreatePgp_WhatsThis";
            this.linkLabel_CreatePgp_WhatsThis.TabStop = true;
            this.linkLabel_CreatePgp_WhatsThis.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_CreatePgp_WhatsThis_LinkClicked);
            // 
            // pgpSaveWizardPage
            // 
            resources_wizardInitial.ApplyResources(this.pgpSaveWizardPage, "pgpSaveWizardPage");
            this.pgpSaveWizardPage.ContentControl = this.tableLayoutPanel_SavePgp;
            this.pgpSaveWizardPage.Controls.Add(this.tableLayoutPanel_SavePgp);
            this.pgpSaveWizardPage.Name = "pgpSaveWizardPage";
            this.pgpSaveWizardPage.Tag = "";
            this.pgpSaveWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.pgpSaveWizardPage_CloseFromNext);
            // 
            // tableLayoutPanel_SavePgp
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanel_SavePgp, "tableLayoutPanel_SavePgp");
            this.tableLayoutPanel_SavePgp.Controls.Add(this.tableLayoutPanel_Save_Top, 0, 0);
            this.tableLayoutPanel_SavePgp.Controls.Add(this.controlOptionSelector_SavePgp_Save, 0, 1);
            this.tableLayoutPanel_SavePgp.Controls.Add(this.controlOptionSelector_SavePgp_DontSave, 0, 2);
            this.tableLayoutPanel_SavePgp.Name = "tableLayoutPanel_SavePgp";
            // 
            // tableLayoutPanel_Save_Top
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanel_Save_Top, "tableLayoutPanel_Save_Top");
            this.tableLayoutPanel_Save_Top.Controls.Add(this.label_SavePgp_Description, 0, 0);
            this.tableLayoutPanel_Save_Top.Controls.Add(this.linkLabel_SavePgp_LearnMore, 0, 1);
            this.tableLayoutPanel_Save_Top.Name = "tableLayoutPanel_Save_Top";
            // 
            // label_SavePgp_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_SavePgp_Description, "label_SavePgp_Description");
            this.label_SavePgp_Description.Name = "label_SavePgp_Description";
            // 
            // linkLabel_SavePgp_LearnMore
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_SavePgp_LearnMore, "linkLabel_SavePgp_LearnMore");
            this.linkLabel_SavePgp_LearnMore.Name = "linkLabel_SavePgp_LearnMore";
            this.linkLabel_SavePgp_LearnMore.TabStop = true;
            this.linkLabel_SavePgp_LearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_SavePgp_LearnMore_LinkClicked);
            // 
            // controlOptionSelector_SavePgp_Save
            // 
            this.controlOptionSelector_SavePgp_Save.Checked = true;
            resources_wizardInitial.ApplyResources(this.controlOptionSelector_SavePgp_Save, "controlOptionSelector_SavePgp_Save");
            this.controlOptionSelector_SavePgp_Save.Name = "controlOptionSelector_SavePgp_Save";
            this.controlOptionSelector_SavePgp_Save.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // controlOptionSelector_SavePgp_DontSave
            // 
            resources_wizardInitial.ApplyResources(this.controlOptionSelector_SavePgp_DontSave, "controlOptionSelector_SavePgp_DontSave");
            this.controlOptionSelector_SavePgp_DontSave.Name = "controlOptionSelector_SavePgp_DontSave";
            this.controlOptionSelector_SavePgp_DontSave.TabStop = false;
            this.controlOptionSelector_SavePgp_DontSave.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // pgpShareWizardPage
            // 
            resources_wizardInitial.ApplyResources(this.pgpShareWizardPage, "pgpShareWizardPage");
            this.pgpShareWizardPage.ContentControl = this.tableLayoutPanel_SharePgp;
            this.pgpShareWizardPage.Controls.Add(this.tableLayoutPanel_SharePgp);
            this.pgpShareWizardPage.Name = "pgpShareWizardPage";
            // 
            // tableLayoutPanel_SharePgp
            // 
            resources_wizardInitial.ApplyResources(this.tableLayoutPanel_SharePgp, "tableLayoutPanel_SharePgp");
            this.tableLayoutPanel_SharePgp.Controls.Add(this.tableLayout_Share_Top, 0, 0);
            this.tableLayoutPanel_SharePgp.Controls.Add(this.controlOptionSelector_SharePgp_Share, 0, 1);
            this.tableLayoutPanel_SharePgp.Controls.Add(this.controlOptionSelector_SharePhp_DontShare, 0, 2);
            this.tableLayoutPanel_SharePgp.Name = "tableLayoutPanel_SharePgp";
            // 
            // tableLayout_Share_Top
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Share_Top, "tableLayout_Share_Top");
            this.tableLayout_Share_Top.Controls.Add(this.label_SharePgp_Description, 0, 0);
            this.tableLayout_Share_Top.Controls.Add(this.linkLabel_SharePgp_LearnMore, 0, 1);
            this.tableLayout_Share_Top.Name = "tableLayout_Share_Top";
            // 
            // label_SharePgp_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_SharePgp_Description, "label_SharePgp_Description");
            this.label_SharePgp_Description.Name = "label_SharePgp_Description";
            // 
            // linkLabel_SharePgp_LearnMore
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_SharePgp_LearnMore, "linkLabel_SharePgp_LearnMore");
            this.linkLabel_SharePgp_LearnMore.Name = "linkLabel_SharePgp_LearnMore";
            this.linkLabel_SharePgp_LearnMore.TabStop = true;
            this.linkLabel_SharePgp_LearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_SharePgp_LearnMore_LinkClicked);
            // 
            // controlOptionSelector_SharePgp_Share
            // 
            this.controlOptionSelector_SharePgp_Share.Checked = true;
            resources_wizardInitial.ApplyResources(this.controlOptionSelector_SharePgp_Share, "controlOptionSelector_SharePgp_Share");
            this.controlOptionSelector_SharePgp_Share.Name = "controlOptionSelector_SharePgp_Share";
            this.controlOptionSelector_SharePgp_Share.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // controlOptionSelector_SharePhp_DontShare
            // 
            resources_wizardInitial.ApplyResources(this.controlOptionSelector_SharePhp_DontShare, "controlOptionSelector_SharePhp_DontShare");
            this.controlOptionSelector_SharePhp_DontShare.Name = "controlOptionSelector_SharePhp_DontShare";
            this.controlOptionSelector_SharePhp_DontShare.TabStop = false;
            this.controlOptionSelector_SharePhp_DontShare.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // wizardPage_Welcome
            // 
            this.wizardPage_Welcome.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_Welcome.ContentControl = this.tableLayout_Welcome;
            this.wizardPage_Welcome.Controls.Add(this.tableLayout_Welcome);
            resources_wizardInitial.ApplyResources(this.wizardPage_Welcome, "wizardPage_Welcome");
            this.wizardPage_Welcome.Name = "wizardPage_Welcome";
            this.wizardPage_Welcome.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.WizardPage_Welcome_CloseFromNext);
            // 
            // tableLayout_Welcome
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Welcome, "tableLayout_Welcome");
            this.tableLayout_Welcome.Controls.Add(this.label_Welcome_Description, 0, 0);
            this.tableLayout_Welcome.Controls.Add(this.linkLabel_Welcome, 0, 1);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_CustomSetup, 0, 2);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_StandardSetup, 0, 3);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_DontUseAnyNew, 0, 4);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_CustomSetupNew, 0, 5);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_StandardSetupNew, 0, 6);
            this.tableLayout_Welcome.Controls.Add(this.optionButton_SimpleMode, 0, 7);
            this.tableLayout_Welcome.Name = "tableLayout_Welcome";
            this.tableLayout_Welcome.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_Welcome_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_Welcome_Description, "label_Welcome_Description");
            this.label_Welcome_Description.Name = "label_Welcome_Description";
            // 
            // linkLabel_Welcome
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Welcome, "linkLabel_Welcome");
            this.linkLabel_Welcome.Name = "linkLabel_Welcome";
            this.linkLabel_Welcome.TabStop = true;
            this.linkLabel_Welcome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Welcome_LinkClicked);
            // 
            // optionButton_CustomSetup
            // 
            this.optionButton_CustomSetup.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_CustomSetup, "optionButton_CustomSetup");
            this.optionButton_CustomSetup.Name = "optionButton_CustomSetup";
            this.optionButton_CustomSetup.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_StandardSetup
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_StandardSetup, "optionButton_StandardSetup");
            this.optionButton_StandardSetup.Name = "optionButton_StandardSetup";
            this.optionButton_StandardSetup.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_DontUseAnyNew
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_DontUseAnyNew, "optionButton_DontUseAnyNew");
            this.optionButton_DontUseAnyNew.Name = "optionButton_DontUseAnyNew";
            this.optionButton_DontUseAnyNew.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_CustomSetupNew
            // 
            this.optionButton_CustomSetupNew.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_CustomSetupNew, "optionButton_CustomSetupNew");
            this.optionButton_CustomSetupNew.Name = "optionButton_CustomSetupNew";
            this.optionButton_CustomSetupNew.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_StandardSetupNew
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_StandardSetupNew, "optionButton_StandardSetupNew");
            this.optionButton_StandardSetupNew.Name = "optionButton_StandardSetupNew";
            this.optionButton_StandardSetupNew.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_SimpleMode
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_SimpleMode, "optionButton_SimpleMode");
            this.optionButton_SimpleMode.Name = "optionButton_SimpleMode";
            this.optionButton_SimpleMode.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // wizardPage_Layout
            // 
            resources_wizardInitial.ApplyResources(this.wizardPage_Layout, "wizardPage_Layout");
            this.wizardPage_Layout.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_Layout.ContentControl = this.tableLayout_Layout;
            this.wizardPage_Layout.Controls.Add(this.tableLayout_Layout);
            this.wizardPage_Layout.Name = "wizardPage_Layout";
            this.wizardPage_Layout.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_Layout_CloseFromNext);
            // 
            // tableLayout_Layout
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Layout, "tableLayout_Layout");
            this.tableLayout_Layout.Controls.Add(this.label_Layout_Description, 0, 0);
            this.tableLayout_Layout.Controls.Add(this.linkLabel_Layout, 0, 1);
            this.tableLayout_Layout.Controls.Add(this.optionButton_Layout_MessagesRight, 0, 2);
            this.tableLayout_Layout.Controls.Add(this.optionButton_Layout_MessagesBottom, 0, 3);
            this.tableLayout_Layout.Controls.Add(this.optionButton_Layout_MessagesOff, 0, 4);
            this.tableLayout_Layout.Controls.Add(this.pictureBox_Layout, 1, 1);
            this.tableLayout_Layout.Name = "tableLayout_Layout";
            this.tableLayout_Layout.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_Layout_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_Layout_Description, "label_Layout_Description");
            this.tableLayout_Layout.SetColumnSpan(this.label_Layout_Description, 2);
            this.label_Layout_Description.Name = "label_Layout_Description";
            // 
            // linkLabel_Layout
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Layout, "linkLabel_Layout");
            this.linkLabel_Layout.Name = "linkLabel_Layout";
            this.linkLabel_Layout.TabStop = true;
            this.linkLabel_Layout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Layout_LinkClicked);
            // 
            // optionButton_Layout_MessagesRight
            // 
            this.optionButton_Layout_MessagesRight.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_Layout_MessagesRight, "optionButton_Layout_MessagesRight");
            this.optionButton_Layout_MessagesRight.Name = "optionButton_Layout_MessagesRight";
            this.optionButton_Layout_MessagesRight.CheckedChanged += new System.EventHandler(this.optionButton_Layout_CheckedChanged);
            this.optionButton_Layout_MessagesRight.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_Layout_MessagesBottom
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_Layout_MessagesBottom, "optionButton_Layout_MessagesBottom");
            this.optionButton_Layout_MessagesBottom.Name = "optionButton_Layout_MessagesBottom";
            this.optionButton_Layout_MessagesBottom.CheckedChanged += new System.EventHandler(this.optionButton_Layout_CheckedChanged);
            this.optionButton_Layout_MessagesBottom.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_Layout_MessagesOff
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_Layout_MessagesOff, "optionButton_Layout_MessagesOff");
            this.optionButton_Layout_MessagesOff.Name = "optionButton_Layout_MessagesOff";
            this.optionButton_Layout_MessagesOff.CheckedChanged += new System.EventHandler(this.optionButton_Layout_CheckedChanged);
            this.optionButton_Layout_MessagesOff.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // pictureBox_Layout
            // 
            resources_wizardInitial.ApplyResources(this.pictureBox_Layout, "pictureBox_Layout");
            this.pictureBox_Layout.Name = "pictureBox_Layout";
            this.tableLayout_Layout.SetRowSpan(this.pictureBox_Layout, 4);
            this.pictureBox_Layout.TabStop = false;
            // 
            // wizardPage_Conversations
            // 
            resources_wizardInitial.ApplyResources(this.wizardPage_Conversations, "wizardPage_Conversations");
            this.wizardPage_Conversations.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_Conversations.ContentControl = this.tableLayout_Conversations;
            this.wizardPage_Conversations.Controls.Add(this.tableLayout_Conversations);
            this.wizardPage_Conversations.Name = "wizardPage_Conversations";
            this.wizardPage_Conversations.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_Conversations_CloseFromNext);
            // 
            // tableLayout_Conversations
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Conversations, "tableLayout_Conversations");
            this.tableLayout_Conversations.Controls.Add(this.label_Conversations_Description, 0, 0);
            this.tableLayout_Conversations.Controls.Add(this.linkLabel_Conversations, 0, 1);
            this.tableLayout_Conversations.Controls.Add(this.optionButton_InAllViews, 0, 2);
            this.tableLayout_Conversations.Controls.Add(this.optionButton_InMessageDetail, 0, 3);
            this.tableLayout_Conversations.Controls.Add(this.optionButton_DisableConversations, 0, 4);
            this.tableLayout_Conversations.Controls.Add(this.pictureBox_Conversations, 1, 1);
            this.tableLayout_Conversations.Name = "tableLayout_Conversations";
            this.tableLayout_Conversations.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_Conversations_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_Conversations_Description, "label_Conversations_Description");
            this.tableLayout_Conversations.SetColumnSpan(this.label_Conversations_Description, 2);
            this.label_Conversations_Description.Name = "label_Conversations_Description";
            // 
            // linkLabel_Conversations
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Conversations, "linkLabel_Conversations");
            this.linkLabel_Conversations.Name = "linkLabel_Conversations";
            this.linkLabel_Conversations.TabStop = true;
            this.linkLabel_Conversations.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Conversations_LinkClicked);
            // 
            // optionButton_InAllViews
            // 
            this.optionButton_InAllViews.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_InAllViews, "optionButton_InAllViews");
            this.optionButton_InAllViews.Name = "optionButton_InAllViews";
            this.optionButton_InAllViews.CheckedChanged += new System.EventHandler(this.optionButton_Conversations_CheckedChanged);
            this.optionButton_InAllViews.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_InMessageDetail
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_InMessageDetail, "optionButton_InMessageDetail");
            this.optionButton_InMessageDetail.Name = "optionButton_InMessageDetail";
            this.optionButton_InMessageDetail.CheckedChanged += new System.EventHandler(this.optionButton_Conversations_CheckedChanged);
            this.optionButton_InMessageDetail.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_DisableConversations
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_DisableConversations, "optionButton_DisableConversations");
            this.optionButton_DisableConversations.Name = "optionButton_DisableConversations";
            this.optionButton_DisableConversations.CheckedChanged += new System.EventHandler(this.optionButton_Conversations_CheckedChanged);
            this.optionButton_DisableConversations.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // pictureBox_Conversations
            // 
            resources_wizardInitial.ApplyResources(this.pictureBox_Conversations, "pictureBox_Conversations");
            this.pictureBox_Conversations.Name = "pictureBox_Conversations";
            this.tableLayout_Conversations.SetRowSpan(this.pictureBox_Conversations, 4);
            this.pictureBox_Conversations.TabStop = false;
            // 
            // wizardPage_Categories
            // 
            resources_wizardInitial.ApplyResources(this.wizardPage_Categories, "wizardPage_Categories");
            this.wizardPage_Categories.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_Categories.ContentControl = this.tableLayout_Categories;
            this.wizardPage_Categories.Controls.Add(this.tableLayout_Categories);
            this.wizardPage_Categories.Name = "wizardPage_Categories";
            this.wizardPage_Categories.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_Categories_CloseFromNext);
            // 
            // tableLayout_Categories
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Categories, "tableLayout_Categories");
            this.tableLayout_Categories.Controls.Add(this.label_Categories_Description, 0, 0);
            this.tableLayout_Categories.Controls.Add(this.linkLabel_Categories, 0, 1);
            this.tableLayout_Categories.Controls.Add(this.optionButton_AutoselectCategories, 0, 2);
            this.tableLayout_Categories.Controls.Add(this.optionButton_PrimaryOtherCategories, 0, 3);
            this.tableLayout_Categories.Controls.Add(this.optionButton_GmailCategories, 0, 4);
            this.tableLayout_Categories.Controls.Add(this.optionButton_DisableCategories, 0, 5);
            this.tableLayout_Categories.Name = "tableLayout_Categories";
            this.tableLayout_Categories.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_Categories_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_Categories_Description, "label_Categories_Description");
            this.tableLayout_Categories.SetColumnSpan(this.label_Categories_Description, 2);
            this.label_Categories_Description.Name = "label_Categories_Description";
            // 
            // linkLabel_Categories
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Categories, "linkLabel_Categories");
            this.linkLabel_Categories.Name = "linkLabel_Categories";
            this.linkLabel_Categories.TabStop = true;
            this.linkLabel_Categories.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Categories_LinkClicked);
            // 
            // optionButton_AutoselectCategories
            // 
            this.optionButton_AutoselectCategories.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_AutoselectCategories, "optionButton_AutoselectCategories");
            this.optionButton_AutoselectCategories.Name = "optionButton_AutoselectCategories";
            this.optionButton_AutoselectCategories.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_PrimaryOtherCategories
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_PrimaryOtherCategories, "optionButton_PrimaryOtherCategories");
            this.optionButton_PrimaryOtherCategories.Name = "optionButton_PrimaryOtherCategories";
            this.optionButton_PrimaryOtherCategories.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_GmailCategories
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_GmailCategories, "optionButton_GmailCategories");
            this.optionButton_GmailCategories.Name = "optionButton_GmailCategories";
            this.optionButton_GmailCategories.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_DisableCategories
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_DisableCategories, "optionButton_DisableCategories");
            this.optionButton_DisableCategories.Name = "optionButton_DisableCategories";
            this.optionButton_DisableCategories.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // wizardPage_Badges
            // 
            resources_wizardInitial.ApplyResources(this.wizardPage_Badges, "wizardPage_Badges");
            this.wizardPage_Badges.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_Badges.ContentControl = this.tableLayout_Badges;
            this.wizardPage_Badges.Controls.Add(this.tableLayout_Badges);
            this.wizardPage_Badges.Name = "wizardPage_Badges";
            this.wizardPage_Badges.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_Badges_CloseFromNext);
            // 
            // tableLayout_Badges
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_Badges, "tableLayout_Badges");
            this.tableLayout_Badges.Controls.Add(this.label_Badges_Description, 0, 0);
            this.tableLayout_Badges.Controls.Add(this.linkLabel_Badges, 0, 1);
            this.tableLayout_Badges.Controls.Add(this.optionButton_EnableBadges, 0, 2);
            this.tableLayout_Badges.Controls.Add(this.optionButton_DisableBadges, 0, 3);
            this.tableLayout_Badges.Controls.Add(this.pictureBox_Badges, 1, 1);
            this.tableLayout_Badges.Name = "tableLayout_Badges";
            this.tableLayout_Badges.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_Badges_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_Badges_Description, "label_Badges_Description");
            this.tableLayout_Badges.SetColumnSpan(this.label_Badges_Description, 2);
            this.label_Badges_Description.Name = "label_Badges_Description";
            // 
            // linkLabel_Badges
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Badges, "linkLabel_Badges");
            this.linkLabel_Badges.Name = "linkLabel_Badges";
            this.linkLabel_Badges.TabStop = true;
            this.linkLabel_Badges.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Badges_LinkClicked);
            // 
            // optionButton_EnableBadges
            // 
            this.optionButton_EnableBadges.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_EnableBadges, "optionButton_EnableBadges");
            this.optionButton_EnableBadges.Name = "optionButton_EnableBadges";
            this.optionButton_EnableBadges.CheckedChanged += new System.EventHandler(this.optionButton_Badges_CheckedChanged);
            this.optionButton_EnableBadges.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_DisableBadges
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_DisableBadges, "optionButton_DisableBadges");
            this.optionButton_DisableBadges.Name = "optionButton_DisableBadges";
            this.optionButton_DisableBadges.CheckedChanged += new System.EventHandler(this.optionButton_Badges_CheckedChanged);
            this.optionButton_DisableBadges.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // pictureBox_Badges
            // 
            resources_wizardInitial.ApplyResources(this.pictureBox_Badges, "pictureBox_Badges");
            this.pictureBox_Badges.Name = "pictureBox_Badges";
            this.tableLayout_Badges.SetRowSpan(this.pictureBox_Badges, 3);
            this.pictureBox_Badges.TabStop = false;
            // 
            // wizardPage_AI
            // 
            resources_wizardInitial.ApplyResources(this.wizardPage_AI, "wizardPage_AI");
            this.wizardPage_AI.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
            this.wizardPage_AI.ContentControl = this.tableLayout_AI;
            this.wizardPage_AI.Controls.Add(this.tableLayout_AI);
            this.wizardPage_AI.Name = "wizardPage_AI";
            this.wizardPage_AI.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_AI_CloseFromNext);
            // 
            // tableLayout_AI
            // 
            resources_wizardInitial.ApplyResources(this.tableLayout_AI, "tableLayout_AI");
            this.tableLayout_AI.Controls.Add(this.label_AI_Description, 0, 0);
            this.tableLayout_AI.Controls.Add(this.linkLabel_Ai, 0, 1);
            this.tableLayout_AI.Controls.Add(this.optionButton_EnableAI, 0, 2);
            this.tableLayout_AI.Controls.Add(this.optionButton_DisableAI, 0, 3);
            this.tableLayout_AI.Controls.Add(this.pictureBox_Ai, 1, 1);
            this.tableLayout_AI.Name = "tableLayout_AI";
            this.tableLayout_AI.Layout += new System.Windows.Forms.LayoutEventHandler(this.wizardWelcome_TableLayout_Layout);
            // 
            // label_AI_Description
            // 
            resources_wizardInitial.ApplyResources(this.label_AI_Description, "label_AI_Description");
            this.tableLayout_AI.SetColumnSpan(this.label_AI_Description, 2);
            this.label_AI_Description.Name = "label_AI_Description";
            // 
            // linkLabel_Ai
            // 
            resources_wizardInitial.ApplyResources(this.linkLabel_Ai, "linkLabel_Ai");
            this.linkLabel_Ai.Name = "linkLabel_Ai";
            this.linkLabel_Ai.TabStop = true;
            this.linkLabel_Ai.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Ai_LinkClicked);
            // 
            // optionButton_EnableAI
            // 
            this.optionButton_EnableAI.Checked = true;
            resources_wizardInitial.ApplyResources(this.optionButton_EnableAI, "optionButton_EnableAI");
            this.optionButton_EnableAI.Name = "optionButton_EnableAI";
            this.optionButton_EnableAI.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // optionButton_DisableAI
            // 
            resources_wizardInitial.ApplyResources(this.optionButton_DisableAI, "optionButton_DisableAI");
            this.optionButton_DisableAI.Name = "optionButton_DisableAI";
            this.optionButton_DisableAI.DoubleClick += new System.EventHandler(this.controlOptionSelector_DoubleClick);
            // 
            // pictureBox_Ai
            // 
            resources_wizardInitial.ApplyResources(this.pictureBox_Ai, "pictureBox_Ai");
            this.pictureBox_Ai.Name = "pictureBox_Ai";
        }
    }
}

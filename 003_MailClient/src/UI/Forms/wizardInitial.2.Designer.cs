namespace MailClient.UI.Forms;

partial class wizardInitial
{
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wizardInitial));
        this.wizard = new MailClient.UI.Wizard.Wizard();
        this.themeWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Theme_ChoosePreferred = new MailClient.Common.UI.Controls.LabelEx();
        this.controlThemeList = new MailClient.UI.Controls.ControlThemeList();
        this.slackWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx_Slack = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Slack_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.labelWithColonSlackAccountName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.controlTextBoxSlackAccountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.teamsWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx_Teams = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Teams_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.labelWithColonTeamsAccountName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.controlTextBoxTeamsAccountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.rocketChatWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx_rocketchat = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_rocketchat_accountName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_rocketchat_accountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_rocketchat_ServerUrl = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_rocketchat_serverUrl = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_rocketchat_UserName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_rocketchat_userName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_rocketchat_pass = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_rocketchat_pass = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.teamChatWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx_TeamChat = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_teamchat_serverUrl = new MailClient.Common.UI.Controls.LabelWithColon();
        this.label_teamchat_userName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.label_teamchat_pass = new MailClient.Common.UI.Controls.LabelWithColon();
        this.label_teamchat_accountName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_teamchat_accountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.textBox_teamchat_serverUrl = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.textBox_teamchat_userName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.textBox_teamchat_pass = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.exchangeWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Exchange_Information = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label8 = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Exchange_Email = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Exchange_Email = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_Exchange_Username = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Exchange_Username = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_Exchange_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Exchange_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.linkLabel_Exchange_AdvancedSettings = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.tableLayoutPanelEx8 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Exchange_Autodiscover = new MailClient.Common.UI.Controls.LabelEx();
        this.controlButtonAutodiscover = new MailClient.UI.Controls.ControlButtonAutoSize();
        this.label_Exchange_ServerProblem = new MailClient.Common.UI.Controls.LabelEx();
        this.label_ExchangeServer = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Exchange_Server = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.pgpWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Pgp = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Pgp_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Pgp_LearnMore = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.controlOptionSelector_Pgp_CreateNew = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.controlOptionSelector_Pgp_ImportExisting = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.controlOptionSelector_Pgp_DontSetup = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.oxAppSuiteWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.panel_OXAppSuite = new MailClient.Common.UI.Controls.AutomationViewPanel();
        this.calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials = new MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel();
        this.lblClickNextToSkipOxStep = new MailClient.Common.UI.Controls.LabelEx();
        this.cardDavOnlyWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.panel_CardDav = new MailClient.Common.UI.Controls.AutomationViewPanel();
        this.calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly = new MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel();
        this.lblClickNextToSkipCardDavStep = new MailClient.Common.UI.Controls.LabelEx();
        this.calDavOnlyWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.panel_CalDav = new MailClient.Common.UI.Controls.AutomationViewPanel();
        this.calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly = new MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel();
        this.lblClickNextToSkipCalDavStep = new MailClient.Common.UI.Controls.LabelEx();
        this.finishWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Finish = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Finish_Congratulations2 = new MailClient.Common.UI.Controls.LabelEx();
        this.separatorBox_AccountAvatar = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx3 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.controlChooseAccountAvatar = new MailClient.UI.Controls.ControlChooseAccountAvatar();
        this.linkLabel_ChangeAvatar = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.separatorBox_Sync = new MailClient.Common.UI.Controls.SeparatorBox();
        this.flowLayoutPanel_Services = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_Finish_Sync = new MailClient.Common.UI.Controls.LabelEx();
        this.separatorBox_Finish_Synchronization = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutSynchronization = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.labelLimitedTimeSync = new MailClient.Common.UI.Controls.RightAlignedLabel();
        this.comboBoxLimitedTimeSync = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
        this.checkSynchronize = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.tableLayoutPanelEx10 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.labelEx1 = new MailClient.Common.UI.Controls.LabelEx();
        this.comboBoxOfflineSync = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
        this.labelNote = new MailClient.Common.UI.Controls.LabelEx();
        this.tablePOP3Folders = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Finish_AccountFoldersLocation = new MailClient.Common.UI.Controls.LabelEx();
        this.radioButton_Finish_Pop3SeparateTree = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.radioButton_Finish_Pop3LocalFolders = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.accountDetailsWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_AccountDetails = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_AccountDetails_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.label_AccountDetails_UserName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_AccountDetails_UserName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_AccountDetails_UserNameHint = new MailClient.Common.UI.Controls.LabelEx();
        this.label_AccountDetails_AccountName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_AccountDetails_AccountName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_AccountDetails_AccountNameHint = new MailClient.Common.UI.Controls.LabelEx();
        this.jabberWizardPageRegisterForm = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.panel_jabberRegisterForm_Main = new System.Windows.Forms.Panel();
        this.controlJabberRegistrationForm = new MailClient.UI.Controls.ControlJabberRegistrationForm();
        this.table_jabberRegisterForm_Waiting = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.controlWaiting_jabberRegisterForm_Waiting = new MailClient.Common.UI.Controls.ControlWaiting();
        this.label_jabberRegisterForm_Waiting = new MailClient.Common.UI.Controls.LabelEx();
        this.jabberWizardPageRegisterNewAccount = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_JabberRegister = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.tableLayoutPanelEx5 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Jabber_JabberServerHost = new MailClient.Common.UI.Controls.LabelWithColon();
        this.combo_JabberRegisterNewAccount_JabberServerHost = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
        this.cb_JabberRegisterNewAccount_UseSSL = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.tableLayoutPanelEx9 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.control_JabberRegisterNewAccount_WorkingTask = new MailClient.UI.Controls.ControlWorkingTask();
        this.jabberWizardPageUseExisting = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_JabberExisting = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_JabberSelectExisting_JabberID = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_JabberUseExisting_JabberID = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_JabberSelectExisting_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_JabberUseExisting_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.cb_JabberUseExisting_AutodetectUserName = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.label_JabberSelectExisting_Server = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_JabberSelectExisting_ServerHost = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_JabberSelectExisting_UserName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_JabberSelectExisting_UserName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.jabberWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_NewJabber = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.rb_Jabber_UseExistingAccount = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.label_Jabber_Instructions_Existing = new MailClient.Common.UI.Controls.LabelEx();
        this.rb_Jabber_RegisterNewAccount = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.label_Jabber_Instructions_New = new MailClient.Common.UI.Controls.LabelEx();
        this.calDavWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.calDavCardDavPanel_calDavWizardPage_CalDavCardDav = new MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel();
        this.testConfigurationWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_TestConfiguration = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.controlAccount_TestConfiguration_Tester = new MailClient.UI.Controls.ControlAccountTester();
        this.check_TestConfiguration_Skip = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.outgoingServerWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Outgoing = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.separatorBox_Outgoing_ServerAddress = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx12 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Outgoing_EnterName = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Outgoing_OutgoingServer = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Outgoing_OutgoingServer = new MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox();
        this.separatorBox_Outgoing_Authentication = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx13 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Outgoing_EnterUserName = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Outgoing_UserName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Outgoing_OutgoingUserName = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_Outgoing_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Outgoing_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.check_Outgoing_WithoutAuthentification = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.incomingServerWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_IncomingServer = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.separatorBox_Incoming_ServerType = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Incoming_SelectType = new MailClient.Common.UI.Controls.LabelEx();
        this.flowLayoutPanelEx1 = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.radio_Incoming_POP3 = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.radio_Incoming_IMAP = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.radio_Incoming_ActiveSync = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.separatorBox_Incoming_ServerAddress = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx4 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Incoming_EnterName = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Incoming_IncomingServer = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Incoming_Server = new MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox();
        this.separatorBox_Incoming_Authentication = new MailClient.Common.UI.Controls.SeparatorBox();
        this.tableLayoutPanelEx6 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Incoming_EnterUserName = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Incoming_UserName = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Incoming_UserName = new MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox();
        this.label_Incoming_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Incoming_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.identityWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel_Identity = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Identity_EnterLoginInfo = new MailClient.Common.UI.Controls.LabelEx();
        this.label_Identity = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Identity_Email = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_Identity_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.text_Identity_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.accountTypeWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanelEx7 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.expandablePanelContainer_AccountType = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelContainer();
        this.expandablePanelAutodiscover = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelAutodiscover();
        this.expandablePanelMail = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions();
        this.expandablePanelChat = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions();
        this.expandablePanelCalendar = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions();
        this.expandablePanelContacts = new MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions();
        this.betterConfigurationWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_BetterConfiguration = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_BetterConfiguration_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.group_BetterConfiguration_PopImap = new MailClient.Common.UI.Controls.GroupBoxEx();
        this.radio_BetterConfiguration_Pop3 = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.radio_BetterConfiguration_Imap = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
        this.label_BetterConfiguration_AccountType = new MailClient.Common.UI.Controls.LabelEx();
        this.label_BetterConfiguration_Services = new MailClient.Common.UI.Controls.LabelEx();
        this.dataGrid_BetterConfiguration_Services = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        this.accountsMigrationWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_AccountsMigration = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Migration_Instructions = new MailClient.Common.UI.Controls.LabelEx();
        this.controlDataGrid_Migration_Accounts = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        this.check_Migration_ImportSettings = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.check_Migration_ImportRules = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
        this.migrationWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Migration_Caption = new MailClient.Common.UI.Controls.LabelEx();
        this.controlMigrationList = new MailClient.UI.Controls.WizardControls.ControlOptionList();
        this.pgpCreateWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_CreatePgp = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_CreatePgp_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_CreatePgp_LearnMore = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.label_CreatePgp_Password = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_CreatePgp_Password = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_CreatePgp_ConfirmPassword = new MailClient.Common.UI.Controls.LabelWithColon();
        this.textBox_CreatePgp_ConfirmPassword = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
        this.label_CreatePgp_PasswordNote = new MailClient.Common.UI.Controls.LabelEx();
        this.label_CreatePgp_Keysize = new MailClient.Common.UI.Controls.LabelWithColon();
        this.comboBoxWithDataGrid_CreatePgp_Keysize = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
        this.linkLabel_CreatePgp_WhatsThis = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.pgpSaveWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel_SavePgp = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.tableLayoutPanel_Save_Top = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_SavePgp_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_SavePgp_LearnMore = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.controlOptionSelector_SavePgp_Save = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.controlOptionSelector_SavePgp_DontSave = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.pgpShareWizardPage = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel_SharePgp = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.tableLayout_Share_Top = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_SharePgp_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_SharePgp_LearnMore = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.controlOptionSelector_SharePgp_Share = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.controlOptionSelector_SharePhp_DontShare = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.wizardPage_Welcome = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Welcome = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Welcome_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Welcome = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_CustomSetup = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_StandardSetup = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_DontUseAnyNew = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_CustomSetupNew = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_StandardSetupNew = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_SimpleMode = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.wizardPage_Layout = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Layout = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Layout_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Layout = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_Layout_MessagesRight = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_Layout_MessagesBottom = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_Layout_MessagesOff = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.pictureBox_Layout = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.wizardPage_Conversations = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Conversations = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Conversations_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Conversations = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_InAllViews = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_InMessageDetail = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_DisableConversations = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.pictureBox_Conversations = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.wizardPage_Categories = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Categories = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Categories_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Categories = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_AutoselectCategories = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_PrimaryOtherCategories = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_GmailCategories = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.optionButton_DisableCategories = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.wizardPage_Badges = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_Badges = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Badges_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Badges = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_EnableBadges = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_DisableBadges = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.pictureBox_Badges = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.wizardPage_AI = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayout_AI = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_AI_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_Ai = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.optionButton_EnableAI = new MailClient.UI.Forms.ControlOptionButtonWithRecommended();
        this.optionButton_DisableAI = new MailClient.Common.UI.Controls.ControlOptionButton();
        this.pictureBox_Ai = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.wizardPage_WhatsNew = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel_WhatsNew = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_WhatsNew_Description = new MailClient.Common.UI.Controls.LabelEx();
        this.linkLabel_WhatsNew = new MailClient.Common.UI.Controls.LinkLabelEx();
        this.pictureBox_ChatSupport = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_ChatSupport = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_ChatSupport = new MailClient.Common.UI.Controls.LabelEx();
        this.label_ChatSupportDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_QuickActions = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_QuickActions = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_QuickActions = new MailClient.Common.UI.Controls.LabelEx();
        this.label_QuickActionsDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_Mentions = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_Mentions = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_Mentions = new MailClient.Common.UI.Controls.LabelEx();
        this.label_MentionsDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_ConversationsSync = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_ConversationsSync = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_ConversationsSync = new MailClient.Common.UI.Controls.LabelEx();
        this.label_ConversationsSyncDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_FolderColors = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_FolderColors = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_FolderColors = new MailClient.Common.UI.Controls.LabelEx();
        this.label_FolderColorsDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_PdfPreview = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayoutPanel_PdfPreview = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_PdfPreview = new MailClient.Common.UI.Controls.LabelEx();
        this.label_PdfPreviewDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_FolderFilter = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_FolderFilter = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_FolderFilter = new MailClient.Common.UI.Controls.LabelEx();
        this.label_FolderFilterDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.pictureBox_TableEditing = new MailClient.Common.UI.Controls.PictureBoxEx();
        this.flowLayout_TableEditing = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
        this.label_TableEditing = new MailClient.Common.UI.Controls.LabelEx();
        this.label_TableEditingDetail = new MailClient.Common.UI.Controls.LabelEx();
        this.wizardPage_Oauth = new MailClient.UI.Wizard.WizardPageWithCaption();
        this.tableLayoutPanel_Oauth = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
        this.label_Oauth = new MailClient.Common.UI.Controls.LabelEx();
        this.controlDataGrid_Oauth_Accounts = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
        this.button_Oauth_Authenticate = new MailClient.Common.UI.Controls.ControlButton();
        this.button_Oauth_Ignore = new MailClient.Common.UI.Controls.ControlButton();
        this.button_Oauth_IgnoreAll = new MailClient.Common.UI.Controls.ControlButton();
        this.panelLeft = new MailClient.Common.UI.Controls.DoubleBufferPanel();
        this.wizard.SuspendLayout();
        this.themeWizardPage.SuspendLayout();
        this.tableLayoutPanelEx2.SuspendLayout();
        this.slackWizardPage.SuspendLayout();
        this.tableLayoutPanelEx_Slack.SuspendLayout();
        this.teamsWizardPage.SuspendLayout();
        this.tableLayoutPanelEx_Teams.SuspendLayout();
        this.rocketChatWizardPage.SuspendLayout();
        this.tableLayoutPanelEx_rocketchat.SuspendLayout();
        this.teamChatWizardPage.SuspendLayout();
        this.tableLayoutPanelEx_TeamChat.SuspendLayout();
        this.exchangeWizardPage.SuspendLayout();
        this.tableLayout_Exchange_Information.SuspendLayout();
        this.tableLayoutPanelEx8.SuspendLayout();
        this.pgpWizardPage.SuspendLayout();
        this.tableLayout_Pgp.SuspendLayout();
        this.oxAppSuiteWizardPage.SuspendLayout();
        this.panel_OXAppSuite.SuspendLayout();
        this.cardDavOnlyWizardPage.SuspendLayout();
        this.panel_CardDav.SuspendLayout();
        this.calDavOnlyWizardPage.SuspendLayout();
        this.panel_CalDav.SuspendLayout();
        this.finishWizardPage.SuspendLayout();
        this.tableLayout_Finish.SuspendLayout();
        this.separatorBox_AccountAvatar.SuspendLayout();
        this.tableLayoutPanelEx3.SuspendLayout();
        this.separatorBox_Sync.SuspendLayout();
        this.flowLayoutPanel_Services.SuspendLayout();
        this.separatorBox_Finish_Synchronization.SuspendLayout();
        this.tableLayoutSynchronization.SuspendLayout();
        this.tableLayoutPanelEx10.SuspendLayout();
        this.tablePOP3Folders.SuspendLayout();
        this.accountDetailsWizardPage.SuspendLayout();
        this.tableLayout_AccountDetails.SuspendLayout();
        this.jabberWizardPageRegisterForm.SuspendLayout();
        this.panel_jabberRegisterForm_Main.SuspendLayout();
        this.table_jabberRegisterForm_Waiting.SuspendLayout();
        this.jabberWizardPageRegisterNewAccount.SuspendLayout();
        this.tableLayout_JabberRegister.SuspendLayout();
        this.tableLayoutPanelEx5.SuspendLayout();
        this.tableLayoutPanelEx9.SuspendLayout();
        this.jabberWizardPageUseExisting.SuspendLayout();
        this.tableLayout_JabberExisting.SuspendLayout();
        this.jabberWizardPage.SuspendLayout();
        this.tableLayout_NewJabber.SuspendLayout();
        this.calDavWizardPage.SuspendLayout();
        this.testConfigurationWizardPage.SuspendLayout();
        this.tableLayout_TestConfiguration.SuspendLayout();
        this.outgoingServerWizardPage.SuspendLayout();
        this.tableLayout_Outgoing.SuspendLayout();
        this.separatorBox_Outgoing_ServerAddress.SuspendLayout();
        this.tableLayoutPanelEx12.SuspendLayout();
        this.separatorBox_Outgoing_Authentication.SuspendLayout();
        this.tableLayoutPanelEx13.SuspendLayout();
        this.incomingServerWizardPage.SuspendLayout();
        this.tableLayout_IncomingServer.SuspendLayout();
        this.separatorBox_Incoming_ServerType.SuspendLayout();
        this.tableLayoutPanelEx1.SuspendLayout();
        this.flowLayoutPanelEx1.SuspendLayout();
        this.separatorBox_Incoming_ServerAddress.SuspendLayout();
        this.tableLayoutPanelEx4.SuspendLayout();
        this.separatorBox_Incoming_Authentication.SuspendLayout();
        this.tableLayoutPanelEx6.SuspendLayout();
        this.identityWizardPage.SuspendLayout();
        this.tableLayoutPanel_Identity.SuspendLayout();
        this.accountTypeWizardPage.SuspendLayout();
        this.tableLayoutPanelEx7.SuspendLayout();
        this.expandablePanelContainer_AccountType.SuspendLayout();
        this.betterConfigurationWizardPage.SuspendLayout();
        this.tableLayout_BetterConfiguration.SuspendLayout();
        this.group_BetterConfiguration_PopImap.SuspendLayout();
        this.accountsMigrationWizardPage.SuspendLayout();
        this.tableLayout_AccountsMigration.SuspendLayout();
        this.migrationWizardPage.SuspendLayout();
        this.tableLayoutPanel2.SuspendLayout();
        this.pgpCreateWizardPage.SuspendLayout();
        this.tableLayout_CreatePgp.SuspendLayout();
        this.pgpSaveWizardPage.SuspendLayout();
        this.tableLayoutPanel_SavePgp.SuspendLayout();
        this.tableLayoutPanel_Save_Top.SuspendLayout();
        this.pgpShareWizardPage.SuspendLayout();
        this.tableLayoutPanel_SharePgp.SuspendLayout();
        this.tableLayout_Share_Top.SuspendLayout();
        this.wizardPage_Welcome.SuspendLayout();
        this.tableLayout_Welcome.SuspendLayout();
        this.wizardPage_Layout.SuspendLayout();
        this.tableLayout_Layout.SuspendLayout();
        this.wizardPage_Conversations.SuspendLayout();
        this.tableLayout_Conversations.SuspendLayout();
        this.wizardPage_Categories.SuspendLayout();
        this.tableLayout_Categories.SuspendLayout();
        this.wizardPage_Badges.SuspendLayout();
        this.tableLayout_Badges.SuspendLayout();
        this.wizardPage_AI.SuspendLayout();
        this.tableLayout_AI.SuspendLayout();
        this.wizardPage_WhatsNew.SuspendLayout();
        this.tableLayoutPanel_WhatsNew.SuspendLayout();
        this.flowLayout_ChatSupport.SuspendLayout();
        this.flowLayout_QuickActions.SuspendLayout();
        this.flowLayout_Mentions.SuspendLayout();
        this.flowLayout_ConversationsSync.SuspendLayout();
        this.flowLayout_FolderColors.SuspendLayout();
        this.flowLayoutPanel_PdfPreview.SuspendLayout();
        this.flowLayout_FolderFilter.SuspendLayout();
        this.flowLayout_TableEditing.SuspendLayout();
        this.wizardPage_Oauth.SuspendLayout();
        this.tableLayoutPanel_Oauth.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();

        // 
        // wizard
        // 
        this.wizard.Controls.Add(this.themeWizardPage);
        this.wizard.Controls.Add(this.slackWizardPage);
        this.wizard.Controls.Add(this.teamsWizardPage);
        this.wizard.Controls.Add(this.rocketChatWizardPage);
        this.wizard.Controls.Add(this.teamChatWizardPage);
        this.wizard.Controls.Add(this.exchangeWizardPage);
        this.wizard.Controls.Add(this.pgpWizardPage);
        this.wizard.Controls.Add(this.oxAppSuiteWizardPage);
        this.wizard.Controls.Add(this.cardDavOnlyWizardPage);
        this.wizard.Controls.Add(this.calDavOnlyWizardPage);
        this.wizard.Controls.Add(this.finishWizardPage);
        this.wizard.Controls.Add(this.accountDetailsWizardPage);
        this.wizard.Controls.Add(this.jabberWizardPageRegisterForm);
        this.wizard.Controls.Add(this.jabberWizardPageRegisterNewAccount);
        this.wizard.Controls.Add(this.jabberWizardPageUseExisting);
        this.wizard.Controls.Add(this.jabberWizardPage);
        this.wizard.Controls.Add(this.calDavWizardPage);
        this.wizard.Controls.Add(this.testConfigurationWizardPage);
        this.wizard.Controls.Add(this.outgoingServerWizardPage);
        this.wizard.Controls.Add(this.incomingServerWizardPage);
        this.wizard.Controls.Add(this.identityWizardPage);
        this.wizard.Controls.Add(this.accountTypeWizardPage);
        this.wizard.Controls.Add(this.betterConfigurationWizardPage);
        this.wizard.Controls.Add(this.accountsMigrationWizardPage);
        this.wizard.Controls.Add(this.migrationWizardPage);
        this.wizard.Controls.Add(this.pgpCreateWizardPage);
        this.wizard.Controls.Add(this.pgpSaveWizardPage);
        this.wizard.Controls.Add(this.pgpShareWizardPage);
        this.wizard.Controls.Add(this.wizardPage_Welcome);
        this.wizard.Controls.Add(this.wizardPage_Layout);
        this.wizard.Controls.Add(this.wizardPage_Conversations);
        this.wizard.Controls.Add(this.wizardPage_Categories);
        this.wizard.Controls.Add(this.wizardPage_Badges);
        this.wizard.Controls.Add(this.wizardPage_AI);
        this.wizard.Controls.Add(this.wizardPage_WhatsNew);
        this.wizard.Controls.Add(this.wizardPage_Oauth);
        resources.ApplyResources(this.wizard, "wizard");
        this.wizard.Name = "wizard";
        this.wizard.Page = this.themeWizardPage;
        this.wizard.Pages.AddRange(new MailClient.UI.Wizard.WizardPage[] {
            this.themeWizardPage,
            this.migrationWizardPage,
            this.accountsMigrationWizardPage,
            this.betterConfigurationWizardPage,
            this.accountTypeWizardPage,
            this.identityWizardPage,
            this.incomingServerWizardPage,
            this.outgoingServerWizardPage,
            this.testConfigurationWizardPage,
            this.calDavWizardPage,
            this.jabberWizardPage,
            this.jabberWizardPageUseExisting,
            this.jabberWizardPageRegisterNewAccount,
            this.jabberWizardPageRegisterForm,
            this.accountDetailsWizardPage,
            this.finishWizardPage,
            this.exchangeWizardPage,
            this.calDavOnlyWizardPage,
            this.cardDavOnlyWizardPage,
            this.oxAppSuiteWizardPage,
            this.pgpWizardPage,
            this.pgpCreateWizardPage,
            this.pgpSaveWizardPage,
            this.pgpShareWizardPage,
            this.slackWizardPage,
            this.teamsWizardPage,
            this.rocketChatWizardPage,
            this.teamChatWizardPage,
            this.wizardPage_Welcome,
            this.wizardPage_Layout,
            this.wizardPage_Conversations,
            this.wizardPage_Categories,
            this.wizardPage_Badges,
            this.wizardPage_AI,
            this.wizardPage_WhatsNew,
            this.wizardPage_Oauth});
        this.wizard.ShowBottomHorizontalLine = false;
        this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard1_CloseFromCancel);
        this.wizard.CloseFromFinish += new System.ComponentModel.CancelEventHandler(this.wizard1_CloseFromFinish);
        this.wizard.PageActivated += new System.EventHandler(this.wizard_PageActivated);

        // 
        // themeWizardPage
        // 
        resources.ApplyResources(this.themeWizardPage, "themeWizardPage");
        this.themeWizardPage.CaptionMargin = new System.Windows.Forms.Padding(18, 7, 12, 15);
        this.themeWizardPage.Controls.Add(this.tableLayoutPanelEx2);
        this.themeWizardPage.Name = "themeWizardPage";

        // 
        // tableLayoutPanelEx2
        // 
        resources.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
        this.tableLayoutPanelEx2.Controls.Add(this.label_Theme_ChoosePreferred, 0, 0);
        this.tableLayoutPanelEx2.Controls.Add(this.controlThemeList, 0, 1);
        this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";

        // 
        // label_Theme_ChoosePreferred
        // 
        resources.ApplyResources(this.label_Theme_ChoosePreferred, "label_Theme_ChoosePreferred");
        this.label_Theme_ChoosePreferred.Name = "label_Theme_ChoosePreferred";

        // 
        // controlThemeList
        // 
        this.controlThemeList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.controlThemeList.CardSelectedInactiveBackground = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this.controlThemeList, "controlThemeList");
        this.controlThemeList.Name = "controlThemeList";
        this.controlThemeList.StretchItems = true;
        this.controlThemeList.FocusedItemChanged += new System.EventHandler(this.controlThemeList_FocusedItemChanged);
        this.controlThemeList.ItemDoubleClicked += new System.EventHandler(this.controlThemeList_ItemDoubleClicked);

        // 
        // slackWizardPage
        // 
        this.slackWizardPage.CaptionMargin = new System.Windows.Forms.Padding(3, 10, 4, 22);
        this.slackWizardPage.ContentControl = this.tableLayoutPanelEx_Slack;
        this.slackWizardPage.Controls.Add(this.tableLayoutPanelEx_Slack);
        resources.ApplyResources(this.slackWizardPage, "slackWizardPage");
        this.slackWizardPage.Name = "slackWizardPage";
        this.slackWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.SlackWizardPage_CloseFromNext);

        // 
        // tableLayoutPanelEx_Slack
        // 
        resources.ApplyResources(this.tableLayoutPanelEx_Slack, "tableLayoutPanelEx_Slack");
        this.tableLayoutPanelEx_Slack.Controls.Add(this.label_Slack_Description, 0, 0);
        this.tableLayoutPanelEx_Slack.Controls.Add(this.labelWithColonSlackAccountName, 0, 1);
        this.tableLayoutPanelEx_Slack.Controls.Add(this.controlTextBoxSlackAccountName, 1, 1);
        this.tableLayoutPanelEx_Slack.Name = "tableLayoutPanelEx_Slack";

        // 
        // label_Slack_Description
        // 
        resources.ApplyResources(this.label_Slack_Description, "label_Slack_Description");
        this.tableLayoutPanelEx_Slack.SetColumnSpan(this.label_Slack_Description, 2);
        this.label_Slack_Description.Name = "label_Slack_Description";

        // 
        // labelWithColonSlackAccountName
        // 
        resources.ApplyResources(this.labelWithColonSlackAccountName, "labelWithColonSlackAccountName");
        this.labelWithColonSlackAccountName.Name = "labelWithColonSlackAccountName";

        // 
        // controlTextBoxSlackAccountName
        // 
        resources.ApplyResources(this.controlTextBoxSlackAccountName, "controlTextBoxSlackAccountName");
        this.controlTextBoxSlackAccountName.Name = "controlTextBoxSlackAccountName";

        // 
        // teamsWizardPage
        // 
        this.teamsWizardPage.CaptionMargin = new System.Windows.Forms.Padding(3, 10, 4, 22);
        this.teamsWizardPage.ContentControl = this.tableLayoutPanelEx_Teams;
        this.teamsWizardPage.Controls.Add(this.tableLayoutPanelEx_Teams);
        resources.ApplyResources(this.teamsWizardPage, "teamsWizardPage");
        this.teamsWizardPage.Name = "teamsWizardPage";
        this.teamsWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.TeamsWizardPage_CloseFromNext);

        // 
        // tableLayoutPanelEx_Teams
        // 
        resources.ApplyResources(this.tableLayoutPanelEx_Teams, "tableLayoutPanelEx_Teams");
        this.tableLayoutPanelEx_Teams.Controls.Add(this.label_Teams_Description, 0, 0);
        this.tableLayoutPanelEx_Teams.Controls.Add(this.labelWithColonTeamsAccountName, 0, 1);
        this.tableLayoutPanelEx_Teams.Controls.Add(this.controlTextBoxTeamsAccountName, 1, 1);
        this.tableLayoutPanelEx_Teams.Name = "tableLayoutPanelEx_Teams";

        // 
        // label_Teams_Description
        // 
        resources.ApplyResources(this.label_Teams_Description, "label_Teams_Description");
        this.tableLayoutPanelEx_Teams.SetColumnSpan(this.label_Teams_Description, 2);
        this.label_Teams_Description.Name = "label_Teams_Description";

        // 
        // labelWithColonTeamsAccountName
        // 
        resources.ApplyResources(this.labelWithColonTeamsAccountName, "labelWithColonTeamsAccountName");
        this.labelWithColonTeamsAccountName.Name = "labelWithColonTeamsAccountName";

        // 
        // controlTextBoxTeamsAccountName
        // 
        resources.ApplyResources(this.controlTextBoxTeamsAccountName, "controlTextBoxTeamsAccountName");
        this.controlTextBoxTeamsAccountName.Name = "controlTextBoxTeamsAccountName";

        // 
        // rocketChatWizardPage
        // 
        this.rocketChatWizardPage.ContentControl = this.tableLayoutPanelEx_rocketchat;
        this.rocketChatWizardPage.Controls.Add(this.tableLayoutPanelEx_rocketchat);
        resources.ApplyResources(this.rocketChatWizardPage, "rocketChatWizardPage");
        this.rocketChatWizardPage.Name = "rocketChatWizardPage";
        this.rocketChatWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.rocketChatWizardPage_CloseFromNext);

        // 
        // tableLayoutPanelEx_rocketchat
        // 
        resources.ApplyResources(this.tableLayoutPanelEx_rocketchat, "tableLayoutPanelEx_rocketchat");
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.label_rocketchat_accountName, 0, 0);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.textBox_rocketchat_accountName, 1, 0);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.label_rocketchat_ServerUrl, 0, 1);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.textBox_rocketchat_serverUrl, 1, 1);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.label_rocketchat_UserName, 0, 2);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.textBox_rocketchat_userName, 1, 2);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.label_rocketchat_pass, 0, 3);
        this.tableLayoutPanelEx_rocketchat.Controls.Add(this.textBox_rocketchat_pass, 1, 3);
        this.tableLayoutPanelEx_rocketchat.Name = "tableLayoutPanelEx_rocketchat";

        // 
        // label_rocketchat_accountName
        // 
        resources.ApplyResources(this.label_rocketchat_accountName, "label_rocketchat_accountName");
        this.label_rocketchat_accountName.Name = "label_rocketchat_accountName";

        // 
        // textBox_rocketchat_accountName
        // 
        resources.ApplyResources(this.textBox_rocketchat_accountName, "textBox_rocketchat_accountName");
        this.textBox_rocketchat_accountName.Name = "textBox_rocketchat_accountName";
        this.textBox_rocketchat_accountName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_rocketchat_TextChanged);

        // 
        // label_rocketchat_ServerUrl
        // 
        resources.ApplyResources(this.label_rocketchat_ServerUrl, "label_rocketchat_ServerUrl");
        this.label_rocketchat_ServerUrl.Name = "label_rocketchat_ServerUrl";

        // 
        // textBox_rocketchat_serverUrl
        // 
        resources.ApplyResources(this.textBox_rocketchat_serverUrl, "textBox_rocketchat_serverUrl");
        this.textBox_rocketchat_serverUrl.Name = "textBox_rocketchat_serverUrl";
        this.textBox_rocketchat_serverUrl.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_rocketchat_TextChanged);

        // 
        // label_rocketchat_UserName
        // 
        resources.ApplyResources(this.label_rocketchat_UserName, "label_rocketchat_UserName");
        this.label_rocketchat_UserName.Name = "label_rocketchat_UserName";

        // 
        // textBox_rocketchat_userName
        // 
        resources.ApplyResources(this.textBox_rocketchat_userName, "textBox_rocketchat_userName");
        this.textBox_rocketchat_userName.Name = "textBox_rocketchat_userName";
        this.textBox_rocketchat_userName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_rocketchat_TextChanged);

        // 
        // label_rocketchat_pass
        // 
        resources.ApplyResources(this.label_rocketchat_pass, "label_rocketchat_pass");
        this.label_rocketchat_pass.Name = "label_rocketchat_pass";

        // 
        // textBox_rocketchat_pass
        // 
        resources.ApplyResources(this.textBox_rocketchat_pass, "textBox_rocketchat_pass");
        this.textBox_rocketchat_pass.Name = "textBox_rocketchat_pass";
        this.textBox_rocketchat_pass.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_rocketchat_TextChanged);

        // 
        // teamChatWizardPage
        // 
        this.teamChatWizardPage.ContentControl = this.tableLayoutPanelEx_TeamChat;
        this.teamChatWizardPage.Controls.Add(this.tableLayoutPanelEx_TeamChat);
        resources.ApplyResources(this.teamChatWizardPage, "teamChatWizardPage");
        this.teamChatWizardPage.Name = "teamChatWizardPage";
        this.teamChatWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.teamChatWizardPage_CloseFromNext);

        // 
        // tableLayoutPanelEx_TeamChat
        // 
        resources.ApplyResources(this.tableLayoutPanelEx_TeamChat, "tableLayoutPanelEx_TeamChat");
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.label_teamchat_serverUrl, 0, 1);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.label_teamchat_userName, 0, 2);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.label_teamchat_pass, 0, 3);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.label_teamchat_accountName, 0, 0);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.textBox_teamchat_accountName, 1, 0);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.textBox_teamchat_serverUrl, 1, 1);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.textBox_teamchat_userName, 1, 2);
        this.tableLayoutPanelEx_TeamChat.Controls.Add(this.textBox_teamchat_pass, 1, 3);
        this.tableLayoutPanelEx_TeamChat.Name = "tableLayoutPanelEx_TeamChat";

        // 
        // label_teamchat_serverUrl
        // 
        resources.ApplyResources(this.label_teamchat_serverUrl, "label_teamchat_serverUrl");
        this.label_teamchat_serverUrl.Name = "label_teamchat_serverUrl";

        // 
        // label_teamchat_userName
        // 
        resources.ApplyResources(this.label_teamchat_userName, "label_teamchat_userName");
        this.label_teamchat_userName.Name = "label_teamchat_userName";

        // 
        // label_teamchat_pass
        // 
        resources.ApplyResources(this.label_teamchat_pass, "label_teamchat_pass");
        this.label_teamchat_pass.Name = "label_teamchat_pass";

        // 
        // label_teamchat_accountName
        // 
        resources.ApplyResources(this.label_teamchat_accountName, "label_teamchat_accountName");
        this.label_teamchat_accountName.Name = "label_teamchat_accountName";

        // 
        // textBox_teamchat_accountName
        // 
        resources.ApplyResources(this.textBox_teamchat_accountName, "textBox_teamchat_accountName");
        this.textBox_teamchat_accountName.Name = "textBox_teamchat_accountName";
        this.textBox_teamchat_accountName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_teamchat_TextChanged);

        // 
        // textBox_teamchat_serverUrl
        // 
        resources.ApplyResources(this.textBox_teamchat_serverUrl, "textBox_teamchat_serverUrl");
        this.textBox_teamchat_serverUrl.Name = "textBox_teamchat_serverUrl";
        this.textBox_teamchat_serverUrl.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_teamchat_TextChanged);

        // 
        // textBox_teamchat_userName
        // 
        resources.ApplyResources(this.textBox_teamchat_userName, "textBox_teamchat_userName");
        this.textBox_teamchat_userName.Name = "textBox_teamchat_userName";
        this.textBox_teamchat_userName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_teamchat_TextChanged);

        // 
        // textBox_teamchat_pass
        // 
        resources.ApplyResources(this.textBox_teamchat_pass, "textBox_teamchat_pass");
        this.textBox_teamchat_pass.Name = "textBox_teamchat_pass";
        this.textBox_teamchat_pass.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_teamchat_TextChanged);

        // 
        // exchangeWizardPage
        // 
        this.exchangeWizardPage.ContentControl = this.tableLayout_Exchange_Information;
        this.exchangeWizardPage.Controls.Add(this.tableLayout_Exchange_Information);
        resources.ApplyResources(this.exchangeWizardPage, "exchangeWizardPage");
        this.exchangeWizardPage.Name = "exchangeWizardPage";
        this.exchangeWizardPage.Tag = "";
        this.exchangeWizardPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.exchangeWizardPage_CloseFromNext);
        this.exchangeWizardPage.ShowFromBack += new System.EventHandler(this.exchangeWizardPage_ShowFromBack);
        this.exchangeWizardPage.ShowFromNext += new System.EventHandler(this.exchangeWizardPage_ShowFromNext);

        // 
        // tableLayout_Exchange_Information
        // 
        resources.ApplyResources(this.tableLayout_Exchange_Information, "tableLayout_Exchange_Information");
        this.tableLayout_Exchange_Information.Controls.Add(this.label8, 0, 0);
        this.tableLayout_Exchange_Information.Controls.Add(this.label_Exchange_Email, 0, 2);
        this.tableLayout_Exchange_Information.Controls.Add(this.text_Exchange_Email, 1, 2);
        this.InitializeComponentPart2();
        this.InitializeComponentPart3();
        this.InitializeComponentPart4();
    }
}

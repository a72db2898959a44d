using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Accounts.Mail;
using MailClient.Storage;
using MailClient.Common;
using MailClient.UI; 
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Interop;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Slack;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Security;
using MailClient.UI.Wizard;
using MailClient.Security;
using MailClient.Import;
using MailClient.Common.UI;
using MailClient.Settings;
using System.Windows.Forms.VisualStyles;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Teams;

namespace MailClient.UI.Forms
{
    public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
    {
        #region Inner classes

        private MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn oAuthIconColumn;
        private const int OAUTH_ICON_SIZE = 32;

        #endregion

        #region Fields

        private const string OxAccount = "OxAccount";
        private WizardType wizardType;

        private Font leftPanelFont = null;
        private Font leftPanelBoldFont = null;
        private Font semiboldFont = null;

        /// <summary>
        /// Autodiscovery results
        /// </summary>
        private ProviderXml providerXml;
        /// <summary>
        /// Newly created account configuration
        /// </summary>
        private IAccountConfiguration newAccountConfiguration;

        private string note;

        private ServiceProvidersXml serviceProviders;

        private readonly bool firstAccount;

        private string accountID = null;

        private string accountName = null;
        private string userName = null;
        private IBindableAccountConfiguration incomingAccount = null;

        private IBindableAccountConfiguration outgoingAccount = null;
        private bool updatingSettings = false;

        private bool avatarChanged = false;

        private string originalText = null;

        private readonly bool someMigration = false;
        private readonly bool themeSelect = false;
        private MailClient.Import.AccountImporter accountImporter = null;

        private IList<UIImportAccount> uiImportAccounts = null;
        private ImporterJob importerJob = null;
        private bool? importSettings = null;

        private CancellationTokenSource tokenSource_Autodiscovery = null;

        private AutoDiscover.LoopStatus loopStatus = AutoDiscover.LoopStatus.None;

        private AutoDiscoverStatus? lastStatus = null;

        private ControlExpandablePanel lastExpandedPanel = null;

        private BetterConfigurationImportAccount displayedBetterConfigurationForAccount;

        private bool accountServices_selectionChanged = false;

        private bool autodiscoverBackButtonOldVisible;

        private MailClient.Protocols.Jabber.JabberRegistrator registrator = null;

        private (string username, string password)? JabberRegisteredCredentials = null;

        //OAuth implementation
        OAuthHelper oauthHelper = null;

        private MailClient.Security.Certificate certificateForImport = null;

        //avatar account lookup
        private Image avatarAccountLookup = null;

        private string identityWizardPage_LastIdentityEmailAddress = null;

        private MailAccountConfiguration autodiscoverOAuthMailAccountConfiguration = null;

        private Credentials autodiscoverOAuthCredentials = null;

        private System.ComponentModel.IContainer components = null;
        private MailClient.UI.Wizard.Wizard wizard;
        private MailClient.UI.Wizard.WizardPageWithCaption identityWizardPage;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Identity_Email;
        private MailClient.UI.Wizard.WizardPageWithCaption incomingServerWizardPage;
        private MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox text_Incoming_Server;
        private MailClient.Common.UI.Controls.LabelEx label_Incoming_EnterName;
        private MailClient.Common.UI.Controls.LabelEx label_Incoming_SelectType;
        private MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox text_Incoming_UserName;
        private MailClient.Common.UI.Controls.LabelEx label_Incoming_EnterUserName;
        private MailClient.Common.UI.Controls.LabelWithColon label_Incoming_UserName;
        private MailClient.UI.Wizard.WizardPageWithCaption outgoingServerWizardPage;
        private MailClient.Common.UI.Controls.LabelWithColon label_Outgoing_UserName;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Outgoing_OutgoingUserName;
        private MailClient.Common.UI.Controls.LabelEx label_Outgoing_EnterUserName;
        private MailClient.Common.UI.Controls.LabelWithColon label_Outgoing_OutgoingServer;
        private MailClient.UI.Controls.TextBox.ControlTextSuggestionTextBox text_Outgoing_OutgoingServer;
        private MailClient.Common.UI.Controls.LabelEx label_Outgoing_EnterName;
        private MailClient.UI.Wizard.WizardPageWithCaption finishWizardPage;
        private MailClient.Common.UI.Controls.LabelEx label_Finish_Congratulations2;
        private MailClient.UI.Wizard.WizardPageWithCaption accountTypeWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption calDavWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption jabberWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption jabberWizardPageUseExisting;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton rb_Jabber_RegisterNewAccount;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_JabberUseExisting_JabberID;
        private MailClient.Common.UI.Controls.LabelWithColon label_JabberSelectExisting_JabberID;
        private MailClient.Common.UI.Controls.LabelEx label_Jabber_Instructions_New;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton rb_Jabber_UseExistingAccount;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_JabberUseExisting_Password;
        private MailClient.Common.UI.Controls.LabelWithColon label_JabberSelectExisting_Password;
        private MailClient.UI.Wizard.WizardPageWithCaption jabberWizardPageRegisterNewAccount;
        private MailClient.Common.UI.Controls.LabelWithColon label_Jabber_JabberServerHost;
        private MailClient.Common.UI.Controls.ComboBoxWithDataGrid combo_JabberRegisterNewAccount_JabberServerHost;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox cb_JabberRegisterNewAccount_UseSSL;
        private MailClient.UI.Wizard.WizardPageWithCaption jabberWizardPageRegisterForm;
        private MailClient.UI.Controls.ControlJabberRegistrationForm controlJabberRegistrationForm;
        private MailClient.UI.Controls.ControlWorkingTask control_JabberRegisterNewAccount_WorkingTask;
        private MailClient.UI.Wizard.WizardPageWithCaption accountDetailsWizardPage;
        private MailClient.Common.UI.Controls.LabelEx label_AccountDetails_Description;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_AccountDetails_AccountName;
        private MailClient.Common.UI.Controls.LabelWithColon label_AccountDetails_AccountName;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_AccountDetails_UserName;
        private MailClient.Common.UI.Controls.LabelWithColon label_AccountDetails_UserName;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox check_Outgoing_WithoutAuthentification;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radioButton_Finish_Pop3LocalFolders;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radioButton_Finish_Pop3SeparateTree;
        private MailClient.Common.UI.Controls.LabelEx label_Migration_Caption;
        private MailClient.Common.UI.Controls.LabelEx label_Migration_Instructions;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid controlDataGrid_Migration_Accounts;
        private MailClient.UI.Controls.ControlAccountTester controlAccount_TestConfiguration_Tester;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox check_TestConfiguration_Skip;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelContainer expandablePanelContainer_AccountType;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions expandablePanelMail;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions expandablePanelChat;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions expandablePanelCalendar;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelOptions expandablePanelContacts;
        private MailClient.UI.Controls.WizardControls.ControlExpandablePanelAutodiscover expandablePanelAutodiscover;
        private MailClient.Common.UI.Controls.DoubleBufferPanel panelLeft;
        private MailClient.Common.UI.Controls.LabelEx label_Finish_AccountFoldersLocation;
        private MailClient.Common.UI.Controls.LabelEx labelNote;
        #region Labels Identity Page
        private MailClient.Common.UI.Controls.LabelWithColon label_Identity_Password;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Identity_Password;
        private MailClient.Common.UI.Controls.LabelWithColon label_Identity;
        private MailClient.Common.UI.Controls.LabelEx label_Identity_EnterLoginInfo;
        #endregion Labels Identity Page
        #region Labels Outgoing Page
        private MailClient.Common.UI.Controls.LabelWithColon label_Outgoing_Password;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Outgoing_Password;
        #endregion Labels Outgoing Page
        #region Labels Incoming Page
        private MailClient.Common.UI.Controls.LabelWithColon label_Incoming_Password;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Incoming_Password;
        #endregion
        private MailClient.Common.UI.Controls.LabelEx label_Jabber_Instructions_Existing;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_AccountDetails;
        private System.Windows.Forms.Panel panel_jabberRegisterForm_Main;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx table_jabberRegisterForm_Waiting;
        private MailClient.Common.UI.Controls.LabelEx label_jabberRegisterForm_Waiting;
        private MailClient.Common.UI.Controls.ControlWaiting controlWaiting_jabberRegisterForm_Waiting;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_BetterConfiguration;
        private MailClient.Common.UI.Controls.LabelEx label_BetterConfiguration_Services;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_BetterConfiguration_Services;
        private MailClient.Common.UI.Controls.GroupBoxEx group_BetterConfiguration_PopImap;
        private MailClient.Common.UI.Controls.LabelEx label_BetterConfiguration_AccountType;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radio_BetterConfiguration_Imap;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radio_BetterConfiguration_Pop3;
        private MailClient.Common.UI.Controls.LabelEx label_BetterConfiguration_Description;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_JabberSelectExisting_UserName;
        private MailClient.Common.UI.Controls.LabelWithColon label_JabberSelectExisting_UserName;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_JabberSelectExisting_ServerHost;
        private MailClient.Common.UI.Controls.LabelWithColon label_JabberSelectExisting_Server;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox cb_JabberUseExisting_AutodetectUserName;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tablePOP3Folders;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox check_Migration_ImportSettings;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox check_Migration_ImportRules;
        private MailClient.Common.UI.Controls.LabelEx label_Theme_ChoosePreferred;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_Exchange_AdvancedSettings;
        private MailClient.Common.UI.Controls.LabelWithColon label_Exchange_Password;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Exchange_Password;
        private MailClient.Common.UI.Controls.LabelWithColon label_Exchange_Username;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Exchange_Username;
        private MailClient.Common.UI.Controls.LabelEx label8;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Exchange_Email;
        private MailClient.Common.UI.Controls.LabelWithColon label_Exchange_Email;
        private MailClient.Common.UI.Controls.LabelEx label_Exchange_Autodiscover;
        private MailClient.UI.Controls.ControlButtonAutoSize controlButtonAutodiscover;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Exchange_Information;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Identity;
        private MailClient.Common.UI.Controls.LabelEx label_Exchange_ServerProblem;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox text_Exchange_Server;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_NewJabber;
        private MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel calDavCardDavPanel_calDavWizardPage_CalDavCardDav;
        private MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel calDavCardDavPanel_calDavOnlyWizardPage_calDavOnly;
        private MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel calDavCarDavPanel_cardDavOnlyWizardPage_cardDavOnly;
        private MailClient.Common.UI.Controls.LabelEx lblClickNextToSkipCardDavStep;
        private MailClient.Common.UI.Controls.LabelEx lblClickNextToSkipCalDavStep;
        private MailClient.Common.UI.Controls.LabelEx lblClickNextToSkipOxStep;
        private MailClient.UI.Controls.WizardInitialControls.CalDavCardDavPanel calDavCardDavPanel_oxAppSuiteWizardPage_oxCredentials;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel2;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Incoming_ServerType;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx1;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Finish;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Sync;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_AccountAvatar;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx3;
        private MailClient.UI.Controls.ControlChooseAccountAvatar controlChooseAccountAvatar;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_ChangeAvatar;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Pgp;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_CreatePgp;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_Pgp_ImportExisting;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_Pgp_CreateNew;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_JabberExisting;
        private MailClient.Common.UI.Controls.LabelWithColon label_ExchangeServer;
        private MailClient.Common.UI.Controls.LabelWithColon label_Incoming_IncomingServer;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_TestConfiguration;
        private MailClient.Common.UI.Controls.LabelEx label_CreatePgp_Description;
        private MailClient.Common.UI.Controls.LabelWithColon label_CreatePgp_Keysize;
        private MailClient.Common.UI.Controls.LabelWithColon label_CreatePgp_Password;
        private MailClient.Common.UI.Controls.LabelWithColon label_CreatePgp_ConfirmPassword;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox textBox_CreatePgp_Password;
        private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox textBox_CreatePgp_ConfirmPassword;
        private MailClient.Common.UI.Controls.ComboBoxWithDataGrid comboBoxWithDataGrid_CreatePgp_Keysize;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_CreatePgp_LearnMore;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_Pgp_LearnMore;
        private MailClient.Common.UI.Controls.LabelEx label_Pgp_Description;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx9;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx5;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_Pgp_DontSetup;
        private MailClient.Common.UI.Controls.LabelEx label_CreatePgp_PasswordNote;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_CreatePgp_WhatsThis;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_SavePgp;
        private MailClient.Common.UI.Controls.LabelEx label_SavePgp_Description;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_SavePgp_LearnMore;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_SavePgp_Save;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_SavePgp_DontSave;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_SharePgp;
        private MailClient.Common.UI.Controls.LabelEx label_SharePgp_Description;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_SharePgp_LearnMore;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_SharePgp_Share;
        private MailClient.Common.UI.Controls.ControlOptionButton controlOptionSelector_SharePhp_DontShare;
        private MailClient.UI.Wizard.WizardPageWithCaption migrationWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption accountsMigrationWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption testConfigurationWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption betterConfigurationWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption themeWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption exchangeWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption calDavOnlyWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption cardDavOnlyWizardPage;
        private MailClient.UI.Wizard.WizardPageWithCaption oxAppSuiteWizardPage;
        private WizardPageWithCaption pgpWizardPage;
        private WizardPageWithCaption pgpCreateWizardPage;
        private WizardPageWithCaption pgpSaveWizardPage;
        private WizardPageWithCaption pgpShareWizardPage;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_IncomingServer;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Incoming_ServerAddress;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx4;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Incoming_Authentication;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx6;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Outgoing;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Outgoing_ServerAddress;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx12;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Outgoing_Authentication;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx13;
        private MailClient.Common.UI.Controls.FlowLayoutPanelEx flowLayoutPanelEx1;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radio_Incoming_POP3;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radio_Incoming_IMAP;
        private MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton radio_Incoming_ActiveSync;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_JabberRegister;
        private MailClient.Common.UI.Controls.AutomationViewPanel panel_OXAppSuite;
        private MailClient.Common.UI.Controls.AutomationViewPanel panel_CardDav;
        private MailClient.Common.UI.Controls.AutomationViewPanel panel_CalDav;
        private MailClient.Common.UI.Controls.LabelEx label_Finish_Sync;
        private MailClient.Common.UI.Controls.SeparatorBox separatorBox_Finish_Synchronization;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Save_Top;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Share_Top;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx8;
        private MailClient.UI.Controls.ControlThemeList controlThemeList;
        private MailClient.UI.Controls.WizardControls.ControlOptionList controlMigrationList;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutSynchronization;
        private MailClient.Common.UI.Controls.FlowLayoutPanelEx flowLayoutPanel_Services;
        private MailClient.Common.UI.Controls.RightAlignedLabel labelLimitedTimeSync;
        private MailClient.Common.UI.Controls.ComboBoxWithDataGrid comboBoxLimitedTimeSync;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx2;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx7;
        private MailClient.Common.UI.Controls.LabelEx label_AccountDetails_UserNameHint;
        private MailClient.Common.UI.Controls.LabelEx label_AccountDetails_AccountNameHint;
        private MailClient.UI.Wizard.WizardPageWithCaption slackWizardPage;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx_Slack;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanelEx_Teams;
        private ControlTextBox controlTextBoxSlackAccountName;
        private LabelWithColon labelWithColonSlackAccountName;
        private LabelEx label_Slack_Description;
        private WizardPageWithCaption teamsWizardPage;
        private ControlTextBox controlTextBoxTeamsAccountName;
        private LabelWithColon labelWithColonTeamsAccountName;
        private LabelEx label_Teams_Description;
        private ControlCheckBox checkSynchronize;
        private TableLayoutPanelEx tableLayoutPanelEx10;
        private ComboBoxWithDataGrid comboBoxOfflineSync;
        private LabelEx labelEx1;
        private WizardPageWithCaption wizardPage_Welcome;
        private TableLayoutPanelEx tableLayout_Welcome;
        private ControlOptionButton optionButton_SimpleMode;
        private ControlOptionButtonWithRecommended optionButton_CustomSetup;
        private ControlOptionButton optionButton_StandardSetup;
        private ControlOptionButton optionButton_DontUseAnyNew;
        private WizardPageWithCaption wizardPage_Layout;
        private TableLayoutPanelEx tableLayout_Layout;
        private ControlOptionButtonWithRecommended optionButton_Layout_MessagesRight;
        private ControlOptionButton optionButton_Layout_MessagesBottom;
        private ControlOptionButton optionButton_Layout_MessagesOff;
        private WizardPageWithCaption wizardPage_Conversations;
        private TableLayoutPanelEx tableLayout_Conversations;
        private ControlOptionButtonWithRecommended optionButton_InAllViews;
        private ControlOptionButton optionButton_InMessageDetail;
        private ControlOptionButton optionButton_DisableConversations;
        private LinkLabelEx linkLabel_Conversations;
        private WizardPageWithCaption wizardPage_Categories;
        private TableLayoutPanelEx tableLayout_Categories;
        private ControlOptionButtonWithRecommended optionButton_AutoselectCategories;
        private ControlOptionButton optionButton_GmailCategories;
        private ControlOptionButton optionButton_DisableCategories;
        private LinkLabelEx linkLabel_Categories;
        private WizardPageWithCaption wizardPage_Badges;
        private TableLayoutPanelEx tableLayout_Badges;
        private ControlOptionButtonWithRecommended optionButton_EnableBadges;
        private ControlOptionButton optionButton_DisableBadges;
        private WizardPageWithCaption wizardPage_AI;
        private TableLayoutPanelEx tableLayout_AI;
        private LinkLabelEx linkLabel_Ai;
        private ControlOptionButtonWithRecommended optionButton_EnableAI;
        private ControlOptionButton optionButton_DisableAI;
        private WizardPageWithCaption wizardPage_WhatsNew;
        private LabelEx label_Welcome_Description;
        private LabelEx label_Conversations_Description;
        private LabelEx label_Categories_Description;
        private LabelEx label_Badges_Description;
        private LabelEx label_AI_Description;
        private LabelEx label_WhatsNew_Description;
        private LinkLabelEx linkLabel_WhatsNew;
        private ControlOptionButton optionButton_PrimaryOtherCategories;
        private TableLayoutPanelEx tableLayoutPanel_WhatsNew;
        private PictureBoxEx pictureBox_ChatSupport;
        private FlowLayoutPanelEx flowLayout_ChatSupport;
        private FlowLayoutPanelEx flowLayout_FolderFilter;
        private LabelEx label_ChatSupport;
        private LabelEx label_ChatSupportDetail;
        private PictureBoxEx pictureBox_QuickActions;
        private FlowLayoutPanelEx flowLayout_QuickActions;
        private LabelEx label_QuickActions;
        private LabelEx label_QuickActionsDetail;
        private PictureBoxEx pictureBox_Mentions;
        private FlowLayoutPanelEx flowLayoutPanel_PdfPreview;
        private LabelEx label_Mentions;
        private LabelEx label_MentionsDetail;
        private FlowLayoutPanelEx flowLayout_Mentions;
        private FlowLayoutPanelEx flowLayout_FolderColors;
        private FlowLayoutPanelEx flowLayout_ConversationsSync;
        private LabelEx label_PdfPreviewDetail;
        private LabelEx label_PdfPreview;
        private LabelEx label_FolderColors;
        private LabelEx label_FolderColorsDetail;
        private LabelEx label_ConversationsSync;
        private LabelEx label_ConversationsSyncDetail;
        private PictureBoxEx pictureBox_FolderColors;
        private PictureBoxEx pictureBox_PdfPreview;
        private PictureBoxEx pictureBox_ConversationsSync;
        private PictureBoxEx pictureBox_FolderFilter;
        private LabelEx label_FolderFilter;
        private LabelEx label_FolderFilterDetail;
        private PictureBoxEx pictureBox_TableEditing;
        private FlowLayoutPanelEx flowLayout_TableEditing;
        private LabelEx label_TableEditing;
        private LabelEx label_TableEditingDetail;
        private LabelEx label_Layout_Description;
        private LinkLabelEx linkLabel_Layout;
        private LinkLabelEx linkLabel_Welcome;
        private LinkLabelEx linkLabel_Badges;
        private PictureBoxEx pictureBox_Layout;
        private PictureBoxEx pictureBox_Badges;
        private PictureBoxEx pictureBox_Ai;
        private PictureBoxEx pictureBox_Conversations;
        private ControlOptionButtonWithRecommended optionButton_CustomSetupNew;
        private ControlOptionButton optionButton_StandardSetupNew;
        private WizardPageWithCaption wizardPage_Oauth;
        private TableLayoutPanelEx tableLayoutPanel_Oauth;
        private LabelEx label_Oauth;
        private ControlDataGrid controlDataGrid_Oauth_Accounts;
        private ControlButton button_Oauth_Authenticate;
        private ControlButton button_Oauth_Ignore;
        private ControlButton button_Oauth_IgnoreAll;
        private TableLayoutPanelEx tableLayout_AccountsMigration;
        private WizardPageWithCaption rocketChatWizardPage;
        private WizardPageWithCaption teamChatWizardPage;
        private TableLayoutPanelEx tableLayoutPanelEx_rocketchat;
        private LabelWithColon label_rocketchat_ServerUrl;
        private LabelWithColon label_rocketchat_UserName;
        private LabelWithColon label_rocketchat_pass;
        private ControlTextBox textBox_rocketchat_serverUrl;
        private ControlTextBox textBox_rocketchat_userName;
        private ControlTextBox textBox_rocketchat_pass;
        private LabelWithColon label_rocketchat_accountName;
        private ControlTextBox textBox_rocketchat_accountName;
        private TableLayoutPanelEx tableLayoutPanelEx_TeamChat;
        private LabelWithColon label_teamchat_serverUrl;
        private LabelWithColon label_teamchat_userName;
        private LabelWithColon label_teamchat_pass;
        private LabelWithColon label_teamchat_accountName;
        private ControlTextBox textBox_teamchat_accountName;
        private ControlTextBox textBox_teamchat_serverUrl;
        private ControlTextBox textBox_teamchat_userName;
        private ControlTextBox textBox_teamchat_pass;

        #endregion Fields
    }
}

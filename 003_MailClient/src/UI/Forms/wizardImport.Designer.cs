namespace MailClient.UI.Forms;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Properties;
using MailClient.UI.Wizard;
using Settings.Client;

public partial class wizardImport  
{
   private void InitializeComponent()
   {
	   this.components = new System.ComponentModel.Container();
	   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Forms.wizardImport));
	   this.contextCsvFieldType = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
	   this.menuItem_ContextCSVFieldType_Unknown = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Separator1 = new System.Windows.Forms.ToolStripSeparator();
	   this.menuItem_ContextCSVFieldType_FirstName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_MiddleName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_LastName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_FullName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_FileAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Suffix = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Prefix = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Nickname = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Gender = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_IM = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Email = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_EmailDisplayAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Phone = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Phone_Mobile = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Phone_Home = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Phone_Work = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Address = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home_Street = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home_City = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home_Zip = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home_State = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Home_Country = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work_Street = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work_City = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work_Zip = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work_State = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Address_Work_Country = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Fax = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Fax_Home = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_Fax_Work = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Birthday = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_JobTitle = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Company = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_FreeBusyURL = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_WebPage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Category = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Notes = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Salutation = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Spouse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Children = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Anniversary = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Hobbies = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Languages = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Department = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Office = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_Profession = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_ManagersName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_ManagersPhone = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_AssistantsName = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_AssistantsPhone = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_ReferredBy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_BankAccount = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_CalendarURI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.menuItem_ContextCSVFieldType_CalendarRequestURI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
	   this.wizard1 = new MailClient.UI.Wizard.Wizard();
	   this.wizardImportInitial = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel3 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_1_ChooseAction = new MailClient.Common.UI.Controls.LabelEx();
	   this.controlDataGridActions = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
	   this.wizardVersion6AccountsPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel17 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.controlDataGrid_Version6Accounts_Accounts = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
	   this.header_Version6Accounts_Header = new MailClient.UI.Wizard.Header();
	   this.wizardOlmImportSelectSourcePage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_OlmImportSelectSource_CustomFileSource = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_OlmImportSelectSource_OlmFileLocation = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_OlmImportSelectSource_SelectFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_OlmImportSelectSource = new MailClient.UI.Wizard.Header();
	   this.wizardPstImportSelectSourcePage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_PstImportSelectSource_CustomFileSource = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_PstImportSelectSource_PstFileLocation = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_PstImportSelectSource_SelectPstFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_PstImportSelectSource = new MailClient.UI.Wizard.Header();
	   this.wizardAccountBetterConfiguration = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayout_BetterConfiguration = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.group_BetterConfiguration_PopImap = new MailClient.Common.UI.Controls.GroupBoxEx();
	   this.label_BetterConfiguration_AccountType = new MailClient.Common.UI.Controls.LabelEx();
	   this.tableLayoutPanel8 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.radio_BetterConfiguration_Imap = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.radio_BetterConfiguration_Pop3 = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_BetterConfiguration_Services = new MailClient.Common.UI.Controls.LabelEx();
	   this.dataGrid_BetterConfiguration_Services = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
	   this.header_Services = new MailClient.UI.Wizard.Header();
	   this.wizardMboxImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel7 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_Mbox_SelectFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_Mbox_Path = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Mbox_Browse = new MailClient.Common.UI.Controls.ControlButton();
	   this.label_Mbox_SelectMailFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_Mbox_Folder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Mbox_SelectFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_Mbox_Header = new MailClient.UI.Wizard.Header();
	   this.wizardSelectFolderPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel14 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.radio_WindowsMailSelectFolder_DefaultFolders = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_WindowsMailSelectFolder_Account = new MailClient.Common.UI.Controls.LabelEx();
	   this.combo_WindowsMailSelectFolder_Account = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
	   this.controlCheckBoxImportRules = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.radio_WindowsMailSelectFolder_SpecificFolder = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_WindowsMailSelectFolder_DestinationFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.text_WindowsMailSelectFolder_SpecificFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_WindowsMailSelectFolder_SelectFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_WindowsMail_SelectFolder = new MailClient.UI.Wizard.Header();
	   this.wizardImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.panel2 = new System.Windows.Forms.Panel();
	   this.treeView_Folders = new MailClient.Common.UI.Controls.ControlTreeView.ControlTreeView();
	   this.header_ImportPage = new MailClient.UI.Wizard.Header();
	   this.wizardMigrationPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayout_Migration = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.controlDataGrid_Migration_Accounts = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
	   this.check_ImportSettings = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.controlCheckBoxImportAccountRules = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.header_MigrationPage = new MailClient.UI.Wizard.Header();
	   this.wizardImportOrMigrationPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel12 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.radio_ImportOrMigration_Migration = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_WindowsMailImportOrMigration_ImportAccounts = new MailClient.Common.UI.Controls.LabelEx();
	   this.radio_ImportOrMigration_Import = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_WindowsMailImportOrMigration_ImportFolders = new MailClient.Common.UI.Controls.LabelEx();
	   this.label_FullDiskAccessTitle = new MailClient.Common.UI.Controls.LabelEx();
	   this.label_FullDiskAccessDescription = new MailClient.Common.UI.Controls.LabelEx();
	   this.image_FullDiskAccessStatus = new System.Windows.Forms.PictureBox();
	   this.label_FullDiskAccessStatus = new MailClient.Common.UI.Controls.LabelEx();
	   this.button_FullDiskAccessOpen = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_ImportOrMigrationPage = new MailClient.UI.Wizard.Header();
	   this.wizardEmlImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel4 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_EML_SelectFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_EML_Path = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_EML_Browse = new MailClient.Common.UI.Controls.ControlButton();
	   this.check_EML_Subfolders = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.label_EML_SelectMailFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_EML_Folder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_EML_SelectFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_EML_Header = new MailClient.UI.Wizard.Header();
	   this.wizardCsvImportPage2 = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel9 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.dataGrid_Csv_ImportContacts = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
	   this.label_Csv_Encoding = new MailClient.Common.UI.Controls.LabelEx();
	   this.combo_Csv_Encoding = new MailClient.Common.UI.Controls.ComboBoxWithDataGrid();
	   this.check_Csv_ResolveFirstLine = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.check_Csv_HideEmptyColumns = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.header_CSV_Header2 = new MailClient.UI.Wizard.Header();
	   this.wizardCsvImportPage1 = new MailClient.UI.Wizard.WizardPage();
	   this.table_Csv_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_Csv_SelectSourceFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.textBox_Csv_SelectFile = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Csv_SelectFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.check_Csv_AutoDetectDelimiter = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.check_Csv_SemicolonDelimiter = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.label_Csv_TargetFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.textBox_Csv_TargetFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Csv_TargetFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_CSV_Header1 = new MailClient.UI.Wizard.Header();
	   this.wizardICSNotePage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label2 = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_vNote_ImportFile = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_vNote_SelectFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.label_vNote_SelectNoteFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.textBox_vNote_SelectNoteFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_vNote_SelectNoteFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_vNote_HEADER = new MailClient.UI.Wizard.Header();
	   this.wizardVCFImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.table_VCF_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_VCF_SelectSourceFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.textBox_VCF_SelectFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_VCF_SelectFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.checkBox_VCF_IncludeSubfolders = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.checkBox_VCF_PreserveDirectoryStructure = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.label_VCF_TargetFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_VCF_TargetFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_VCF_TargetFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_VCF_Header = new MailClient.UI.Wizard.Header();
	   this.wizardICSImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel13 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_ICS_SelectFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_ICS_ImportFile = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_ICS_SelectFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.label_ICS_SelectCalendarFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.textBox_ICS_SelectCalendarFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_ICS_SelectCalendarFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_ICS_Header = new MailClient.UI.Wizard.Header();
	   this.wizardTheBatImportPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel5 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_Bat_SelectMailFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_Bat_Folder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Bat_SelectFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_Bat_Header = new MailClient.UI.Wizard.Header();
	   this.wizardWABPage1 = new MailClient.UI.Wizard.WizardPage();
	   this.table_WinAddress_layout = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_WinAddress_SourceFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.radio_WinAddress_Autodetect = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.radio_WinAddress_SpecificFile = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.text_WinAddress_file = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_WinAddress_Browse = new MailClient.Common.UI.Controls.ControlButton();
	   this.label_WinAddress_DestinationFolder = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_WinAddress_Folder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_WinAddress_Folder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_WinAddress_Header = new MailClient.UI.Wizard.Header();
	   this.wizardOutlookExpressPage1 = new MailClient.UI.Wizard.WizardPage();
	   this.table_Express_SourceFolder = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.radio_Express_AutoDetect = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.radio_Express_UseFolder = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.text_Express_SourcePath = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Express_ChooseSourceFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_Express_Location = new MailClient.UI.Wizard.Header();
	   this.wizardSettingsSelectSourcePage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayout_SettingsImport_SelectFile = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_SettingsImport_SelectFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_SettingsImport_SelectFile = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_SettingsImport_SelectFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_SettingsImport_SelectFile = new MailClient.UI.Wizard.Header();
	   this.wizardVersion6TypesPage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanel16 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_settings_SelectExportContent = new MailClient.Common.UI.Controls.LabelEx();
	   this.check_Version6Types_Settings = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.check_Version6Types_Rules = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.check_Version6Types_SearchFolders = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.check_Version6Types_SignaturesAndTemplates = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
	   this.label_Version6Types_DestinationFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_Version6Types_SourceFolder = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_Version6Types_BrowseFolder = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_Version6Types_Header = new MailClient.UI.Wizard.Header();
	   this.wizardRwzImportSelectSourcePage = new MailClient.UI.Wizard.WizardPage();
	   this.tableLayoutPanelEx3 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_RwzImportSelectSource_CustomFileSource = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_RwzImportSelectSource_PstFileLocation = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_RwzImportSelectSource_SelectPstFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.header_RwzImportSelectSource = new MailClient.UI.Wizard.Header();
	   this.radio_WindowsMailSelectFolder_NewDataFile = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
	   this.label_WindowsMailSelectFolder_NewDataFile = new MailClient.Common.UI.Controls.LabelEx();
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.text_WindowsMailSelectFolder_NewDataFile = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_WindowsMailSelectFolder_NewDataFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.wizardEmdfImportSelectSourcePage = new MailClient.UI.Wizard.WizardPage();
	   this.header_EmdfImportSelectSource = new MailClient.UI.Wizard.Header();
	   this.tableLayoutPanelEmdf = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
	   this.label_EmdfImportSelectSource_CustomFileSource = new MailClient.Common.UI.Controls.LabelEx();
	   this.text_EmdfImportSelectSource_EmdfFileLocation = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
	   this.button_EmdfImportSelectSource_SelectEmdfFile = new MailClient.Common.UI.Controls.ControlButton();
	   this.contextCsvFieldType.SuspendLayout();
	   this.wizard1.SuspendLayout();
	   this.wizardImportInitial.SuspendLayout();
	   this.tableLayoutPanel3.SuspendLayout();
	   this.wizardVersion6AccountsPage.SuspendLayout();
	   this.tableLayoutPanel17.SuspendLayout();
	   this.wizardOlmImportSelectSourcePage.SuspendLayout();
	   this.tableLayoutPanelEx2.SuspendLayout();
	   this.wizardPstImportSelectSourcePage.SuspendLayout();
	   this.wizardEmdfImportSelectSourcePage.SuspendLayout();
	   this.tableLayoutPanel1.SuspendLayout();
	   this.tableLayoutPanelEmdf.SuspendLayout();
	   this.wizardAccountBetterConfiguration.SuspendLayout();
	   this.tableLayout_BetterConfiguration.SuspendLayout();
	   this.group_BetterConfiguration_PopImap.SuspendLayout();
	   this.tableLayoutPanel8.SuspendLayout();
	   this.wizardMboxImportPage.SuspendLayout();
	   this.tableLayoutPanel7.SuspendLayout();
	   this.wizardSelectFolderPage.SuspendLayout();
	   this.tableLayoutPanel14.SuspendLayout();
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.SuspendLayout();
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.SuspendLayout();
	   this.wizardImportPage.SuspendLayout();
	   this.panel2.SuspendLayout();
	   this.wizardMigrationPage.SuspendLayout();
	   this.tableLayout_Migration.SuspendLayout();
	   this.wizardImportOrMigrationPage.SuspendLayout();
	   this.tableLayoutPanel12.SuspendLayout();
	   ((System.ComponentModel.ISupportInitialize)(this.image_FullDiskAccessStatus)).BeginInit();
	   this.wizardEmlImportPage.SuspendLayout();
	   this.tableLayoutPanel4.SuspendLayout();
	   this.wizardCsvImportPage2.SuspendLayout();
	   this.tableLayoutPanel9.SuspendLayout();
	   this.wizardCsvImportPage1.SuspendLayout();
	   this.table_Csv_Main.SuspendLayout();
	   this.wizardICSNotePage.SuspendLayout();
	   this.tableLayoutPanelEx1.SuspendLayout();
	   this.wizardVCFImportPage.SuspendLayout();
	   this.table_VCF_Main.SuspendLayout();
	   this.wizardICSImportPage.SuspendLayout();
	   this.tableLayoutPanel13.SuspendLayout();
	   this.wizardTheBatImportPage.SuspendLayout();
	   this.tableLayoutPanel5.SuspendLayout();
	   this.wizardWABPage1.SuspendLayout();
	   this.table_WinAddress_layout.SuspendLayout();
	   this.wizardOutlookExpressPage1.SuspendLayout();
	   this.table_Express_SourceFolder.SuspendLayout();
	   this.wizardSettingsSelectSourcePage.SuspendLayout();
	   this.tableLayout_SettingsImport_SelectFile.SuspendLayout();
	   this.wizardVersion6TypesPage.SuspendLayout();
	   this.tableLayoutPanel16.SuspendLayout();
	   this.wizardRwzImportSelectSourcePage.SuspendLayout();
	   this.tableLayoutPanelEx3.SuspendLayout();
	   ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
	   this.SuspendLayout();
	   // 
	   // contextCsvFieldType
	   // 
	   this.contextCsvFieldType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_ContextCSVFieldType_Unknown,
            this.menuItem_ContextCSVFieldType_Separator1,
            this.menuItem_ContextCSVFieldType_FirstName,
            this.menuItem_ContextCSVFieldType_MiddleName,
            this.menuItem_ContextCSVFieldType_LastName,
            this.menuItem_ContextCSVFieldType_FullName,
            this.menuItem_ContextCSVFieldType_FileAs,
            this.menuItem_ContextCSVFieldType_Suffix,
            this.menuItem_ContextCSVFieldType_Prefix,
            this.menuItem_ContextCSVFieldType_Nickname,
            this.menuItem_ContextCSVFieldType_Gender,
            this.menuItem_ContextCSVFieldType_IM,
            this.menuItem_ContextCSVFieldType_Email,
            this.menuItem_ContextCSVFieldType_EmailDisplayAs,
            this.menuItem_ContextCSVFieldType_Phone,
            this.menuItem_ContextCSVFieldType_Address,
            this.menuItem_ContextCSVFieldType_Fax,
            this.menuItem_ContextCSVFieldType_Birthday,
            this.menuItem_ContextCSVFieldType_JobTitle,
            this.menuItem_ContextCSVFieldType_Company,
            this.menuItem_ContextCSVFieldType_FreeBusyURL,
            this.menuItem_ContextCSVFieldType_WebPage,
            this.menuItem_ContextCSVFieldType_Category,
            this.menuItem_ContextCSVFieldType_Notes,
            this.menuItem_ContextCSVFieldType_Salutation,
            this.menuItem_ContextCSVFieldType_Spouse,
            this.menuItem_ContextCSVFieldType_Children,
            this.menuItem_ContextCSVFieldType_Anniversary,
            this.menuItem_ContextCSVFieldType_Hobbies,
            this.menuItem_ContextCSVFieldType_Languages,
            this.menuItem_ContextCSVFieldType_Department,
            this.menuItem_ContextCSVFieldType_Office,
            this.menuItem_ContextCSVFieldType_Profession,
            this.menuItem_ContextCSVFieldType_ManagersName,
            this.menuItem_ContextCSVFieldType_ManagersPhone,
            this.menuItem_ContextCSVFieldType_AssistantsName,
            this.menuItem_ContextCSVFieldType_AssistantsPhone,
            this.menuItem_ContextCSVFieldType_ReferredBy,
            this.menuItem_ContextCSVFieldType_BankAccount,
            this.menuItem_ContextCSVFieldType_CalendarURI,
            this.menuItem_ContextCSVFieldType_CalendarRequestURI});
	   this.contextCsvFieldType.Name = "contextCsvFieldType";
	   resources.ApplyResources(this.contextCsvFieldType, "contextCsvFieldType");
	   // 
	   // menuItem_ContextCSVFieldType_Unknown
	   // 
	   this.menuItem_ContextCSVFieldType_Unknown.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Unknown.Name = "menuItem_ContextCSVFieldType_Unknown";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Unknown, "menuItem_ContextCSVFieldType_Unknown");
	   this.menuItem_ContextCSVFieldType_Unknown.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Separator1
	   // 
	   this.menuItem_ContextCSVFieldType_Separator1.Name = "menuItem_ContextCSVFieldType_Separator1";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Separator1, "menuItem_ContextCSVFieldType_Separator1");
	   // 
	   // menuItem_ContextCSVFieldType_FirstName
	   // 
	   this.menuItem_ContextCSVFieldType_FirstName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_FirstName.Name = "menuItem_ContextCSVFieldType_FirstName";
	   this.menuItem_ContextCSVFieldType_FirstName.Tag = "FirstName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_FirstName, "menuItem_ContextCSVFieldType_FirstName");
	   this.menuItem_ContextCSVFieldType_FirstName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_MiddleName
	   // 
	   this.menuItem_ContextCSVFieldType_MiddleName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_MiddleName.Name = "menuItem_ContextCSVFieldType_MiddleName";
	   this.menuItem_ContextCSVFieldType_MiddleName.Tag = "MiddleName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_MiddleName, "menuItem_ContextCSVFieldType_MiddleName");
	   this.menuItem_ContextCSVFieldType_MiddleName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_LastName
	   // 
	   this.menuItem_ContextCSVFieldType_LastName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_LastName.Name = "menuItem_ContextCSVFieldType_LastName";
	   this.menuItem_ContextCSVFieldType_LastName.Tag = "LastName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_LastName, "menuItem_ContextCSVFieldType_LastName");
	   this.menuItem_ContextCSVFieldType_LastName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_FullName
	   // 
	   this.menuItem_ContextCSVFieldType_FullName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_FullName.Name = "menuItem_ContextCSVFieldType_FullName";
	   this.menuItem_ContextCSVFieldType_FullName.Tag = "DisplayName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_FullName, "menuItem_ContextCSVFieldType_FullName");
	   this.menuItem_ContextCSVFieldType_FullName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_FileAs
	   // 
	   this.menuItem_ContextCSVFieldType_FileAs.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_FileAs.Name = "menuItem_ContextCSVFieldType_FileAs";
	   this.menuItem_ContextCSVFieldType_FileAs.Tag = "FileAs";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_FileAs, "menuItem_ContextCSVFieldType_FileAs");
	   this.menuItem_ContextCSVFieldType_FileAs.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Suffix
	   // 
	   this.menuItem_ContextCSVFieldType_Suffix.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Suffix.Name = "menuItem_ContextCSVFieldType_Suffix";
	   this.menuItem_ContextCSVFieldType_Suffix.Tag = "Suffix";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Suffix, "menuItem_ContextCSVFieldType_Suffix");
	   this.menuItem_ContextCSVFieldType_Suffix.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Prefix
	   // 
	   this.menuItem_ContextCSVFieldType_Prefix.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Prefix.Name = "menuItem_ContextCSVFieldType_Prefix";
	   this.menuItem_ContextCSVFieldType_Prefix.Tag = "Prefix";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Prefix, "menuItem_ContextCSVFieldType_Prefix");
	   this.menuItem_ContextCSVFieldType_Prefix.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Nickname
	   // 
	   this.menuItem_ContextCSVFieldType_Nickname.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Nickname.Name = "menuItem_ContextCSVFieldType_Nickname";
	   this.menuItem_ContextCSVFieldType_Nickname.Tag = "Nickname";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Nickname, "menuItem_ContextCSVFieldType_Nickname");
	   this.menuItem_ContextCSVFieldType_Nickname.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Gender
	   // 
	   this.menuItem_ContextCSVFieldType_Gender.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Gender.Name = "menuItem_ContextCSVFieldType_Gender";
	   this.menuItem_ContextCSVFieldType_Gender.Tag = "Gender";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Gender, "menuItem_ContextCSVFieldType_Gender");
	   this.menuItem_ContextCSVFieldType_Gender.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_IM
	   // 
	   this.menuItem_ContextCSVFieldType_IM.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_IM.Name = "menuItem_ContextCSVFieldType_IM";
	   this.menuItem_ContextCSVFieldType_IM.Tag = "IM";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_IM, "menuItem_ContextCSVFieldType_IM");
	   this.menuItem_ContextCSVFieldType_IM.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Email
	   // 
	   this.menuItem_ContextCSVFieldType_Email.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Email.Name = "menuItem_ContextCSVFieldType_Email";
	   this.menuItem_ContextCSVFieldType_Email.Tag = "Email";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Email, "menuItem_ContextCSVFieldType_Email");
	   this.menuItem_ContextCSVFieldType_Email.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_EmailDisplayAs
	   // 
	   this.menuItem_ContextCSVFieldType_EmailDisplayAs.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_EmailDisplayAs.Name = "menuItem_ContextCSVFieldType_EmailDisplayAs";
	   this.menuItem_ContextCSVFieldType_EmailDisplayAs.Tag = "EmailDisplayAs";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_EmailDisplayAs, "menuItem_ContextCSVFieldType_EmailDisplayAs");
	   this.menuItem_ContextCSVFieldType_EmailDisplayAs.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Phone
	   // 
	   this.menuItem_ContextCSVFieldType_Phone.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Phone.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Phone_Mobile,
            this.menuItem_Phone_Home,
            this.menuItem_Phone_Work});
	   this.menuItem_ContextCSVFieldType_Phone.Name = "menuItem_ContextCSVFieldType_Phone";
	   this.menuItem_ContextCSVFieldType_Phone.Tag = "Phone";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Phone, "menuItem_ContextCSVFieldType_Phone");
	   this.menuItem_ContextCSVFieldType_Phone.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Phone_Mobile
	   // 
	   this.menuItem_Phone_Mobile.CheckOnClick = true;
	   this.menuItem_Phone_Mobile.Name = "menuItem_Phone_Mobile";
	   this.menuItem_Phone_Mobile.Tag = "MobilePhone";
	   resources.ApplyResources(this.menuItem_Phone_Mobile, "menuItem_Phone_Mobile");
	   this.menuItem_Phone_Mobile.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Phone_Home
	   // 
	   this.menuItem_Phone_Home.CheckOnClick = true;
	   this.menuItem_Phone_Home.Name = "menuItem_Phone_Home";
	   this.menuItem_Phone_Home.Tag = "HomePhone";
	   resources.ApplyResources(this.menuItem_Phone_Home, "menuItem_Phone_Home");
	   this.menuItem_Phone_Home.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Phone_Work
	   // 
	   this.menuItem_Phone_Work.CheckOnClick = true;
	   this.menuItem_Phone_Work.Name = "menuItem_Phone_Work";
	   this.menuItem_Phone_Work.Tag = "WorkPhone";
	   resources.ApplyResources(this.menuItem_Phone_Work, "menuItem_Phone_Work");
	   this.menuItem_Phone_Work.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Address
	   // 
	   this.menuItem_ContextCSVFieldType_Address.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Address.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Address_Home,
            this.menuItem_Address_Work});
	   this.menuItem_ContextCSVFieldType_Address.Name = "menuItem_ContextCSVFieldType_Address";
	   this.menuItem_ContextCSVFieldType_Address.Tag = "Address";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Address, "menuItem_ContextCSVFieldType_Address");
	   this.menuItem_ContextCSVFieldType_Address.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home
	   // 
	   this.menuItem_Address_Home.CheckOnClick = true;
	   this.menuItem_Address_Home.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Address_Home_Street,
            this.menuItem_Address_Home_City,
            this.menuItem_Address_Home_Zip,
            this.menuItem_Address_Home_State,
            this.menuItem_Address_Home_Country});
	   this.menuItem_Address_Home.Name = "menuItem_Address_Home";
	   this.menuItem_Address_Home.Tag = "HomeAddress";
	   resources.ApplyResources(this.menuItem_Address_Home, "menuItem_Address_Home");
	   this.menuItem_Address_Home.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home_Street
	   // 
	   this.menuItem_Address_Home_Street.CheckOnClick = true;
	   this.menuItem_Address_Home_Street.Name = "menuItem_Address_Home_Street";
	   this.menuItem_Address_Home_Street.Tag = "HomeAddressStreet";
	   resources.ApplyResources(this.menuItem_Address_Home_Street, "menuItem_Address_Home_Street");
	   this.menuItem_Address_Home_Street.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home_City
	   // 
	   this.menuItem_Address_Home_City.CheckOnClick = true;
	   this.menuItem_Address_Home_City.Name = "menuItem_Address_Home_City";
	   this.menuItem_Address_Home_City.Tag = "HomeAddressCity";
	   resources.ApplyResources(this.menuItem_Address_Home_City, "menuItem_Address_Home_City");
	   this.menuItem_Address_Home_City.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home_Zip
	   // 
	   this.menuItem_Address_Home_Zip.CheckOnClick = true;
	   this.menuItem_Address_Home_Zip.Name = "menuItem_Address_Home_Zip";
	   this.menuItem_Address_Home_Zip.Tag = "HomeAddressZip";
	   resources.ApplyResources(this.menuItem_Address_Home_Zip, "menuItem_Address_Home_Zip");
	   this.menuItem_Address_Home_Zip.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home_State
	   // 
	   this.menuItem_Address_Home_State.CheckOnClick = true;
	   this.menuItem_Address_Home_State.Name = "menuItem_Address_Home_State";
	   this.menuItem_Address_Home_State.Tag = "HomeAddressState";
	   resources.ApplyResources(this.menuItem_Address_Home_State, "menuItem_Address_Home_State");
	   this.menuItem_Address_Home_State.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Home_Country
	   // 
	   this.menuItem_Address_Home_Country.CheckOnClick = true;
	   this.menuItem_Address_Home_Country.Name = "menuItem_Address_Home_Country";
	   this.menuItem_Address_Home_Country.Tag = "HomeAddressCountry";
	   resources.ApplyResources(this.menuItem_Address_Home_Country, "menuItem_Address_Home_Country");
	   this.menuItem_Address_Home_Country.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work
	   // 
	   this.menuItem_Address_Work.CheckOnClick = true;
	   this.menuItem_Address_Work.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Address_Work_Street,
            this.menuItem_Address_Work_City,
            this.menuItem_Address_Work_Zip,
            this.menuItem_Address_Work_State,
            this.menuItem_Address_Work_Country});
	   this.menuItem_Address_Work.Name = "menuItem_Address_Work";
	   this.menuItem_Address_Work.Tag = "WorkAddress";
	   resources.ApplyResources(this.menuItem_Address_Work, "menuItem_Address_Work");
	   this.menuItem_Address_Work.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work_Street
	   // 
	   this.menuItem_Address_Work_Street.CheckOnClick = true;
	   this.menuItem_Address_Work_Street.Name = "menuItem_Address_Work_Street";
	   this.menuItem_Address_Work_Street.Tag = "WorkAddressStreet";
	   resources.ApplyResources(this.menuItem_Address_Work_Street, "menuItem_Address_Work_Street");
	   this.menuItem_Address_Work_Street.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work_City
	   // 
	   this.menuItem_Address_Work_City.CheckOnClick = true;
	   this.menuItem_Address_Work_City.Name = "menuItem_Address_Work_City";
	   this.menuItem_Address_Work_City.Tag = "WorkAddressCity";
	   resources.ApplyResources(this.menuItem_Address_Work_City, "menuItem_Address_Work_City");
	   this.menuItem_Address_Work_City.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work_Zip
	   // 
	   this.menuItem_Address_Work_Zip.CheckOnClick = true;
	   this.menuItem_Address_Work_Zip.Name = "menuItem_Address_Work_Zip";
	   this.menuItem_Address_Work_Zip.Tag = "WorkAddressZip";
	   resources.ApplyResources(this.menuItem_Address_Work_Zip, "menuItem_Address_Work_Zip");
	   this.menuItem_Address_Work_Zip.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work_State
	   // 
	   this.menuItem_Address_Work_State.CheckOnClick = true;
	   this.menuItem_Address_Work_State.Name = "menuItem_Address_Work_State";
	   this.menuItem_Address_Work_State.Tag = "WorkAddressState";
	   resources.ApplyResources(this.menuItem_Address_Work_State, "menuItem_Address_Work_State");
	   this.menuItem_Address_Work_State.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Address_Work_Country
	   // 
	   this.menuItem_Address_Work_Country.CheckOnClick = true;
	   this.menuItem_Address_Work_Country.Name = "menuItem_Address_Work_Country";
	   this.menuItem_Address_Work_Country.Tag = "WorkAddressCountry";
	   resources.ApplyResources(this.menuItem_Address_Work_Country, "menuItem_Address_Work_Country");
	   this.menuItem_Address_Work_Country.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Fax
	   // 
	   this.menuItem_ContextCSVFieldType_Fax.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Fax.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Fax_Home,
            this.menuItem_Fax_Work});
	   this.menuItem_ContextCSVFieldType_Fax.Name = "menuItem_ContextCSVFieldType_Fax";
	   this.menuItem_ContextCSVFieldType_Fax.Tag = "Fax";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Fax, "menuItem_ContextCSVFieldType_Fax");
	   this.menuItem_ContextCSVFieldType_Fax.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Fax_Home
	   // 
	   this.menuItem_Fax_Home.CheckOnClick = true;
	   this.menuItem_Fax_Home.Name = "menuItem_Fax_Home";
	   this.menuItem_Fax_Home.Tag = "HomeFax";
	   resources.ApplyResources(this.menuItem_Fax_Home, "menuItem_Fax_Home");
	   this.menuItem_Fax_Home.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_Fax_Work
	   // 
	   this.menuItem_Fax_Work.CheckOnClick = true;
	   this.menuItem_Fax_Work.Name = "menuItem_Fax_Work";
	   this.menuItem_Fax_Work.Tag = "WorkFax";
	   resources.ApplyResources(this.menuItem_Fax_Work, "menuItem_Fax_Work");
	   this.menuItem_Fax_Work.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Birthday
	   // 
	   this.menuItem_ContextCSVFieldType_Birthday.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Birthday.Name = "menuItem_ContextCSVFieldType_Birthday";
	   this.menuItem_ContextCSVFieldType_Birthday.Tag = "Birthday";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Birthday, "menuItem_ContextCSVFieldType_Birthday");
	   this.menuItem_ContextCSVFieldType_Birthday.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_JobTitle
	   // 
	   this.menuItem_ContextCSVFieldType_JobTitle.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_JobTitle.Name = "menuItem_ContextCSVFieldType_JobTitle";
	   this.menuItem_ContextCSVFieldType_JobTitle.Tag = "JobTitle";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_JobTitle, "menuItem_ContextCSVFieldType_JobTitle");
	   this.menuItem_ContextCSVFieldType_JobTitle.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Company
	   // 
	   this.menuItem_ContextCSVFieldType_Company.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Company.Name = "menuItem_ContextCSVFieldType_Company";
	   this.menuItem_ContextCSVFieldType_Company.Tag = "Company";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Company, "menuItem_ContextCSVFieldType_Company");
	   this.menuItem_ContextCSVFieldType_Company.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_FreeBusyURL
	   // 
	   this.menuItem_ContextCSVFieldType_FreeBusyURL.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_FreeBusyURL.Name = "menuItem_ContextCSVFieldType_FreeBusyURL";
	   this.menuItem_ContextCSVFieldType_FreeBusyURL.Tag = "Freebusy";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_FreeBusyURL, "menuItem_ContextCSVFieldType_FreeBusyURL");
	   this.menuItem_ContextCSVFieldType_FreeBusyURL.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_WebPage
	   // 
	   this.menuItem_ContextCSVFieldType_WebPage.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_WebPage.Name = "menuItem_ContextCSVFieldType_WebPage";
	   this.menuItem_ContextCSVFieldType_WebPage.Tag = "Webpage";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_WebPage, "menuItem_ContextCSVFieldType_WebPage");
	   this.menuItem_ContextCSVFieldType_WebPage.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Category
	   // 
	   this.menuItem_ContextCSVFieldType_Category.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Category.Name = "menuItem_ContextCSVFieldType_Category";
	   this.menuItem_ContextCSVFieldType_Category.Tag = "Tag";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Category, "menuItem_ContextCSVFieldType_Category");
	   this.menuItem_ContextCSVFieldType_Category.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Notes
	   // 
	   this.menuItem_ContextCSVFieldType_Notes.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Notes.Name = "menuItem_ContextCSVFieldType_Notes";
	   this.menuItem_ContextCSVFieldType_Notes.Tag = "Notes";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Notes, "menuItem_ContextCSVFieldType_Notes");
	   this.menuItem_ContextCSVFieldType_Notes.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Salutation
	   // 
	   this.menuItem_ContextCSVFieldType_Salutation.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Salutation.Name = "menuItem_ContextCSVFieldType_Salutation";
	   this.menuItem_ContextCSVFieldType_Salutation.Tag = "Salutation";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Salutation, "menuItem_ContextCSVFieldType_Salutation");
	   this.menuItem_ContextCSVFieldType_Salutation.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Spouse
	   // 
	   this.menuItem_ContextCSVFieldType_Spouse.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Spouse.Name = "menuItem_ContextCSVFieldType_Spouse";
	   this.menuItem_ContextCSVFieldType_Spouse.Tag = "Spouse";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Spouse, "menuItem_ContextCSVFieldType_Spouse");
	   this.menuItem_ContextCSVFieldType_Spouse.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Children
	   // 
	   this.menuItem_ContextCSVFieldType_Children.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Children.Name = "menuItem_ContextCSVFieldType_Children";
	   this.menuItem_ContextCSVFieldType_Children.Tag = "Children";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Children, "menuItem_ContextCSVFieldType_Children");
	   this.menuItem_ContextCSVFieldType_Children.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Anniversary
	   // 
	   this.menuItem_ContextCSVFieldType_Anniversary.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Anniversary.Name = "menuItem_ContextCSVFieldType_Anniversary";
	   this.menuItem_ContextCSVFieldType_Anniversary.Tag = "Anniversary";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Anniversary, "menuItem_ContextCSVFieldType_Anniversary");
	   this.menuItem_ContextCSVFieldType_Anniversary.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Hobbies
	   // 
	   this.menuItem_ContextCSVFieldType_Hobbies.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Hobbies.Name = "menuItem_ContextCSVFieldType_Hobbies";
	   this.menuItem_ContextCSVFieldType_Hobbies.Tag = "Hobbies";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Hobbies, "menuItem_ContextCSVFieldType_Hobbies");
	   this.menuItem_ContextCSVFieldType_Hobbies.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Languages
	   // 
	   this.menuItem_ContextCSVFieldType_Languages.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Languages.Name = "menuItem_ContextCSVFieldType_Languages";
	   this.menuItem_ContextCSVFieldType_Languages.Tag = "Languages";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Languages, "menuItem_ContextCSVFieldType_Languages");
	   this.menuItem_ContextCSVFieldType_Languages.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Department
	   // 
	   this.menuItem_ContextCSVFieldType_Department.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Department.Name = "menuItem_ContextCSVFieldType_Department";
	   this.menuItem_ContextCSVFieldType_Department.Tag = "Department";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Department, "menuItem_ContextCSVFieldType_Department");
	   this.menuItem_ContextCSVFieldType_Department.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Office
	   // 
	   this.menuItem_ContextCSVFieldType_Office.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Office.Name = "menuItem_ContextCSVFieldType_Office";
	   this.menuItem_ContextCSVFieldType_Office.Tag = "Office";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Office, "menuItem_ContextCSVFieldType_Office");
	   this.menuItem_ContextCSVFieldType_Office.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_Profession
	   // 
	   this.menuItem_ContextCSVFieldType_Profession.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_Profession.Name = "menuItem_ContextCSVFieldType_Profession";
	   this.menuItem_ContextCSVFieldType_Profession.Tag = "Profession";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_Profession, "menuItem_ContextCSVFieldType_Profession");
	   this.menuItem_ContextCSVFieldType_Profession.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_ManagersName
	   // 
	   this.menuItem_ContextCSVFieldType_ManagersName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_ManagersName.Name = "menuItem_ContextCSVFieldType_ManagersName";
	   this.menuItem_ContextCSVFieldType_ManagersName.Tag = "ManagersName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_ManagersName, "menuItem_ContextCSVFieldType_ManagersName");
	   this.menuItem_ContextCSVFieldType_ManagersName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_ManagersPhone
	   // 
	   this.menuItem_ContextCSVFieldType_ManagersPhone.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_ManagersPhone.Name = "menuItem_ContextCSVFieldType_ManagersPhone";
	   this.menuItem_ContextCSVFieldType_ManagersPhone.Tag = "ManagersPhone";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_ManagersPhone, "menuItem_ContextCSVFieldType_ManagersPhone");
	   this.menuItem_ContextCSVFieldType_ManagersPhone.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_AssistantsName
	   // 
	   this.menuItem_ContextCSVFieldType_AssistantsName.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_AssistantsName.Name = "menuItem_ContextCSVFieldType_AssistantsName";
	   this.menuItem_ContextCSVFieldType_AssistantsName.Tag = "AssistantsName";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_AssistantsName, "menuItem_ContextCSVFieldType_AssistantsName");
	   this.menuItem_ContextCSVFieldType_AssistantsName.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_AssistantsPhone
	   // 
	   this.menuItem_ContextCSVFieldType_AssistantsPhone.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_AssistantsPhone.Name = "menuItem_ContextCSVFieldType_AssistantsPhone";
	   this.menuItem_ContextCSVFieldType_AssistantsPhone.Tag = "AssistantsPhone";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_AssistantsPhone, "menuItem_ContextCSVFieldType_AssistantsPhone");
	   this.menuItem_ContextCSVFieldType_AssistantsPhone.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_ReferredBy
	   // 
	   this.menuItem_ContextCSVFieldType_ReferredBy.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_ReferredBy.Name = "menuItem_ContextCSVFieldType_ReferredBy";
	   this.menuItem_ContextCSVFieldType_ReferredBy.Tag = "ReferredBy";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_ReferredBy, "menuItem_ContextCSVFieldType_ReferredBy");
	   this.menuItem_ContextCSVFieldType_ReferredBy.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_BankAccount
	   // 
	   this.menuItem_ContextCSVFieldType_BankAccount.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_BankAccount.Name = "menuItem_ContextCSVFieldType_BankAccount";
	   this.menuItem_ContextCSVFieldType_BankAccount.Tag = "BankAccount";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_BankAccount, "menuItem_ContextCSVFieldType_BankAccount");
	   this.menuItem_ContextCSVFieldType_BankAccount.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_CalendarURI
	   // 
	   this.menuItem_ContextCSVFieldType_CalendarURI.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_CalendarURI.Name = "menuItem_ContextCSVFieldType_CalendarURI";
	   this.menuItem_ContextCSVFieldType_CalendarURI.Tag = "CalendarURI";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_CalendarURI, "menuItem_ContextCSVFieldType_CalendarURI");
	   this.menuItem_ContextCSVFieldType_CalendarURI.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // menuItem_ContextCSVFieldType_CalendarRequestURI
	   // 
	   this.menuItem_ContextCSVFieldType_CalendarRequestURI.CheckOnClick = true;
	   this.menuItem_ContextCSVFieldType_CalendarRequestURI.Name = "menuItem_ContextCSVFieldType_CalendarRequestURI";
	   this.menuItem_ContextCSVFieldType_CalendarRequestURI.Tag = "CalendarRequestURI";
	   resources.ApplyResources(this.menuItem_ContextCSVFieldType_CalendarRequestURI, "menuItem_ContextCSVFieldType_CalendarRequestURI");
	   this.menuItem_ContextCSVFieldType_CalendarRequestURI.CheckedChanged += new System.EventHandler(this.context_Csv_Item_CheckedChanged);
	   // 
	   // wizard1
	   // 
	   resources.ApplyResources(this.wizard1, "wizard1");
	   this.wizard1.Controls.Add(this.wizardImportInitial);
	   this.wizard1.Controls.Add(this.wizardVersion6AccountsPage);
	   this.wizard1.Controls.Add(this.wizardOlmImportSelectSourcePage);
	   this.wizard1.Controls.Add(this.wizardPstImportSelectSourcePage);
	   this.wizard1.Controls.Add(this.wizardEmdfImportSelectSourcePage);
	   this.wizard1.Controls.Add(this.wizardAccountBetterConfiguration);
	   this.wizard1.Controls.Add(this.wizardMboxImportPage);
	   this.wizard1.Controls.Add(this.wizardSelectFolderPage);
	   this.wizard1.Controls.Add(this.wizardImportPage);
	   this.wizard1.Controls.Add(this.wizardMigrationPage);
	   this.wizard1.Controls.Add(this.wizardImportOrMigrationPage);
	   this.wizard1.Controls.Add(this.wizardEmlImportPage);
	   this.wizard1.Controls.Add(this.wizardCsvImportPage2);
	   this.wizard1.Controls.Add(this.wizardCsvImportPage1);
	   this.wizard1.Controls.Add(this.wizardICSNotePage);
	   this.wizard1.Controls.Add(this.wizardVCFImportPage);
	   this.wizard1.Controls.Add(this.wizardICSImportPage);
	   this.wizard1.Controls.Add(this.wizardTheBatImportPage);
	   this.wizard1.Controls.Add(this.wizardWABPage1);
	   this.wizard1.Controls.Add(this.wizardOutlookExpressPage1);
	   this.wizard1.Controls.Add(this.wizardSettingsSelectSourcePage);
	   this.wizard1.Controls.Add(this.wizardVersion6TypesPage);
	   this.wizard1.Controls.Add(this.wizardRwzImportSelectSourcePage);
	   this.wizard1.Name = "wizard1";
	   this.wizard1.Pages.AddRange(new MailClient.UI.Wizard.WizardPage[] {
            this.wizardImportInitial,
            this.wizardOutlookExpressPage1,
            this.wizardWABPage1,
            this.wizardTheBatImportPage,
            this.wizardICSImportPage,
            this.wizardVCFImportPage,
            this.wizardICSNotePage,
            this.wizardCsvImportPage1,
            this.wizardCsvImportPage2,
            this.wizardEmlImportPage,
            this.wizardImportOrMigrationPage,
            this.wizardMigrationPage,
            this.wizardImportPage,
            this.wizardSelectFolderPage,
            this.wizardMboxImportPage,
            this.wizardAccountBetterConfiguration,
            this.wizardPstImportSelectSourcePage,
            this.wizardEmdfImportSelectSourcePage,
            this.wizardOlmImportSelectSourcePage,
            this.wizardSettingsSelectSourcePage,
            this.wizardVersion6TypesPage,
            this.wizardVersion6AccountsPage,
            this.wizardRwzImportSelectSourcePage});
	   this.wizard1.CloseFromFinish += new System.ComponentModel.CancelEventHandler(this.Wizard1CloseFromFinish);
	   this.wizard1.Load += new System.EventHandler(this.Wizard1Load);
	   // 
	   // wizardImportInitial
	   // 
	   this.wizardImportInitial.Controls.Add(this.tableLayoutPanel3);
	   resources.ApplyResources(this.wizardImportInitial, "wizardImportInitial");
	   this.wizardImportInitial.Name = "wizardImportInitial";
	   this.wizardImportInitial.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.WizardPage1CloseFromNext);
	   // 
	   // tableLayoutPanel3
	   // 
	   resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
	   this.tableLayoutPanel3.Controls.Add(this.label_1_ChooseAction, 0, 0);
	   this.tableLayoutPanel3.Controls.Add(this.controlDataGridActions, 0, 1);
	   this.tableLayoutPanel3.Name = "tableLayoutPanel3";
	   // 
	   // label_1_ChooseAction
	   // 
	   resources.ApplyResources(this.label_1_ChooseAction, "label_1_ChooseAction");
	   this.label_1_ChooseAction.Name = "label_1_ChooseAction";
	   // 
	   // controlDataGridActions
	   // 
	   this.controlDataGridActions.AutomaticallyResizeColumnsToFit = true;
	   this.controlDataGridActions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   resources.ApplyResources(this.controlDataGridActions, "controlDataGridActions");
	   this.controlDataGridActions.FullRowSelect = true;
	   this.controlDataGridActions.Name = "controlDataGridActions";
	   this.controlDataGridActions.ShowColumnHeader = false;
	   this.controlDataGridActions.FocusedIndexChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridFocusedIndexChangedEventArgs>(this.controlDataGridActions_FocusedIndexChanged);
	   this.controlDataGridActions.DoubleClick += new System.EventHandler(this.controlDataGridActions_DoubleClick);
	   // 
	   // wizardVersion6AccountsPage
	   // 
	   this.wizardVersion6AccountsPage.Controls.Add(this.tableLayoutPanel17);
	   this.wizardVersion6AccountsPage.Controls.Add(this.header_Version6Accounts_Header);
	   resources.ApplyResources(this.wizardVersion6AccountsPage, "wizardVersion6AccountsPage");
	   this.wizardVersion6AccountsPage.IsFinishPage = true;
	   this.wizardVersion6AccountsPage.Name = "wizardVersion6AccountsPage";
	   this.wizardVersion6AccountsPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardVersion6AccountsPage_CloseFromBack);
	   this.wizardVersion6AccountsPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardVersion6AccountsPage_CloseFromNext);
	   // 
	   // tableLayoutPanel17
	   // 
	   resources.ApplyResources(this.tableLayoutPanel17, "tableLayoutPanel17");
	   this.tableLayoutPanel17.Controls.Add(this.controlDataGrid_Version6Accounts_Accounts, 0, 0);
	   this.tableLayoutPanel17.Name = "tableLayoutPanel17";
	   // 
	   // controlDataGrid_Version6Accounts_Accounts
	   // 
	   this.controlDataGrid_Version6Accounts_Accounts.AutomaticallyResizeColumnsToFit = true;
	   this.controlDataGrid_Version6Accounts_Accounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   this.controlDataGrid_Version6Accounts_Accounts.ContentTooltipMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.CharacterTrimmed;
	   resources.ApplyResources(this.controlDataGrid_Version6Accounts_Accounts, "controlDataGrid_Version6Accounts_Accounts");
	   this.controlDataGrid_Version6Accounts_Accounts.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.AllCells;
	   this.controlDataGrid_Version6Accounts_Accounts.FullRowSelect = true;
	   this.controlDataGrid_Version6Accounts_Accounts.HideSelection = true;
	   this.controlDataGrid_Version6Accounts_Accounts.Name = "controlDataGrid_Version6Accounts_Accounts";
	   this.controlDataGrid_Version6Accounts_Accounts.ShowColumnHeader = false;
	   // 
	   // header_Version6Accounts_Header
	   // 
	   resources.ApplyResources(this.header_Version6Accounts_Header, "header_Version6Accounts_Header");
	   this.header_Version6Accounts_Header.CausesValidation = false;
	   this.header_Version6Accounts_Header.Name = "header_Version6Accounts_Header";
	   // 
	   // wizardOlmImportSelectSourcePage
	   // 
	   this.wizardOlmImportSelectSourcePage.Controls.Add(this.tableLayoutPanelEx2);
	   this.wizardOlmImportSelectSourcePage.Controls.Add(this.header_OlmImportSelectSource);
	   resources.ApplyResources(this.wizardOlmImportSelectSourcePage, "wizardOlmImportSelectSourcePage");
	   this.wizardOlmImportSelectSourcePage.Name = "wizardOlmImportSelectSourcePage";
	   this.wizardOlmImportSelectSourcePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardOlmImportSelectSourcePage_CloseFromBack);
	   this.wizardOlmImportSelectSourcePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardOlmImportSelectSourcePage_CloseFromNext);
	   this.wizardOlmImportSelectSourcePage.ShowFromNext += new System.EventHandler(this.wizardOlmImportSelectSourcePage_ShowFromNext);
	   // 
	   // tableLayoutPanelEx2
	   // 
	   resources.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
	   this.tableLayoutPanelEx2.Controls.Add(this.label_OlmImportSelectSource_CustomFileSource, 0, 0);
	   this.tableLayoutPanelEx2.Controls.Add(this.text_OlmImportSelectSource_OlmFileLocation, 0, 1);
	   this.tableLayoutPanelEx2.Controls.Add(this.button_OlmImportSelectSource_SelectFile, 1, 1);
	   this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";
	   // 
	   // label_OlmImportSelectSource_CustomFileSource
	   // 
	   resources.ApplyResources(this.label_OlmImportSelectSource_CustomFileSource, "label_OlmImportSelectSource_CustomFileSource");
	   this.label_OlmImportSelectSource_CustomFileSource.Name = "label_OlmImportSelectSource_CustomFileSource";
	   // 
	   // text_OlmImportSelectSource_OlmFileLocation
	   // 
	   resources.ApplyResources(this.text_OlmImportSelectSource_OlmFileLocation, "text_OlmImportSelectSource_OlmFileLocation");
	   this.text_OlmImportSelectSource_OlmFileLocation.Name = "text_OlmImportSelectSource_OlmFileLocation";
	   this.text_OlmImportSelectSource_OlmFileLocation.ReadOnly = true;
	   // 
	   // button_OlmImportSelectSource_SelectFile
	   // 
	   resources.ApplyResources(this.button_OlmImportSelectSource_SelectFile, "button_OlmImportSelectSource_SelectFile");
	   this.button_OlmImportSelectSource_SelectFile.Name = "button_OlmImportSelectSource_SelectFile";
	   this.button_OlmImportSelectSource_SelectFile.Click += new System.EventHandler(this.button_OlmImportSelectSource_SelectFile_Click);
	   // 
	   // header_OlmImportSelectSource
	   // 
	   resources.ApplyResources(this.header_OlmImportSelectSource, "header_OlmImportSelectSource");
	   this.header_OlmImportSelectSource.CausesValidation = false;
	   this.header_OlmImportSelectSource.Name = "header_OlmImportSelectSource";
	   // 
	   // wizardPstImportSelectSourcePage
	   // 
	   this.wizardPstImportSelectSourcePage.Controls.Add(this.tableLayoutPanel1);
	   this.wizardPstImportSelectSourcePage.Controls.Add(this.header_PstImportSelectSource);
	   resources.ApplyResources(this.wizardPstImportSelectSourcePage, "wizardPstImportSelectSourcePage");
	   this.wizardPstImportSelectSourcePage.Name = "wizardPstImportSelectSourcePage";
	   this.wizardPstImportSelectSourcePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardPstImportSelectSourcePage_CloseFromBack);
	   this.wizardPstImportSelectSourcePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPstImportSelectSourcePage_CloseFromNext);
	   this.wizardPstImportSelectSourcePage.ShowFromNext += new System.EventHandler(this.wizardPstImportSelectSourcePage_ShowFromNext);
	   // 
	   // tableLayoutPanel1
	   // 
	   resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
	   this.tableLayoutPanel1.Controls.Add(this.label_PstImportSelectSource_CustomFileSource, 0, 0);
	   this.tableLayoutPanel1.Controls.Add(this.text_PstImportSelectSource_PstFileLocation, 0, 1);
	   this.tableLayoutPanel1.Controls.Add(this.button_PstImportSelectSource_SelectPstFile, 1, 1);
	   this.tableLayoutPanel1.Name = "tableLayoutPanel1";
	   // 
	   // label_PstImportSelectSource_CustomFileSource
	   // 
	   resources.ApplyResources(this.label_PstImportSelectSource_CustomFileSource, "label_PstImportSelectSource_CustomFileSource");
	   this.label_PstImportSelectSource_CustomFileSource.Name = "label_PstImportSelectSource_CustomFileSource";
	   // 
	   // text_PstImportSelectSource_PstFileLocation
	   // 
	   resources.ApplyResources(this.text_PstImportSelectSource_PstFileLocation, "text_PstImportSelectSource_PstFileLocation");
	   this.text_PstImportSelectSource_PstFileLocation.Name = "text_PstImportSelectSource_PstFileLocation";
	   this.text_PstImportSelectSource_PstFileLocation.ReadOnly = true;
	   // 
	   // button_PstImportSelectSource_SelectPstFile
	   // 
	   resources.ApplyResources(this.button_PstImportSelectSource_SelectPstFile, "button_PstImportSelectSource_SelectPstFile");
	   this.button_PstImportSelectSource_SelectPstFile.Name = "button_PstImportSelectSource_SelectPstFile";
	   this.button_PstImportSelectSource_SelectPstFile.Click += new System.EventHandler(this.btnSelectPstFile_Click);
	   // 
	   // header_PstImportSelectSource
	   // 
	   resources.ApplyResources(this.header_PstImportSelectSource, "header_PstImportSelectSource");
	   this.header_PstImportSelectSource.CausesValidation = false;
	   this.header_PstImportSelectSource.Name = "header_PstImportSelectSource";
	   // 
	   // wizardEmdfImportSelectSourcePage
	   // 
	   this.wizardEmdfImportSelectSourcePage.Controls.Add(this.tableLayoutPanelEmdf);
	   this.wizardEmdfImportSelectSourcePage.Controls.Add(this.header_EmdfImportSelectSource);
	   resources.ApplyResources(this.wizardEmdfImportSelectSourcePage, "wizardEmdfImportSelectSourcePage");
	   this.wizardEmdfImportSelectSourcePage.Name = "wizardEmdfImportSelectSourcePage";
	   this.wizardEmdfImportSelectSourcePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardEmdfImportSelectSourcePage_CloseFromBack);
	   this.wizardEmdfImportSelectSourcePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardEmdfImportSelectSourcePage_CloseFromNext);
	   // 
	   // header_EmdfImportSelectSource
	   // 
	   resources.ApplyResources(this.header_EmdfImportSelectSource, "header_EmdfImportSelectSource");
	   this.header_EmdfImportSelectSource.CausesValidation = false;
	   this.header_EmdfImportSelectSource.Name = "header_EmdfImportSelectSource";
	   // 
	   // tableLayoutPanelEmdf
	   // 
	   resources.ApplyResources(this.tableLayoutPanelEmdf, "tableLayoutPanelEmdf");
	   this.tableLayoutPanelEmdf.Controls.Add(this.label_EmdfImportSelectSource_CustomFileSource, 0, 0);
	   this.tableLayoutPanelEmdf.Controls.Add(this.text_EmdfImportSelectSource_EmdfFileLocation, 0, 1);
	   this.tableLayoutPanelEmdf.Controls.Add(this.button_EmdfImportSelectSource_SelectEmdfFile, 1, 1);
	   this.tableLayoutPanelEmdf.Name = "tableLayoutPanelEmdf";
	   // 
	   // label_EmdfImportSelectSource_CustomFileSource
	   // 
	   resources.ApplyResources(this.label_EmdfImportSelectSource_CustomFileSource, "label_EmdfImportSelectSource_CustomFileSource");
	   this.label_EmdfImportSelectSource_CustomFileSource.Name = "label_EmdfImportSelectSource_CustomFileSource";
	   // 
	   // text_EmdfImportSelectSource_EmdfFileLocation
	   // 
	   resources.ApplyResources(this.text_EmdfImportSelectSource_EmdfFileLocation, "text_EmdfImportSelectSource_EmdfFileLocation");
	   this.text_EmdfImportSelectSource_EmdfFileLocation.Name = "text_EmdfImportSelectSource_EmdfFileLocation";
	   this.text_EmdfImportSelectSource_EmdfFileLocation.ReadOnly = true;
	   // 
	   // button_EmdfImportSelectSource_SelectEmdfFile
	   // 
	   resources.ApplyResources(this.button_EmdfImportSelectSource_SelectEmdfFile, "button_EmdfImportSelectSource_SelectEmdfFile");
	   this.button_EmdfImportSelectSource_SelectEmdfFile.Name = "button_EmdfImportSelectSource_SelectEmdfFile";
	   this.button_EmdfImportSelectSource_SelectEmdfFile.Click += new System.EventHandler(this.btnSelectEmdfFile_Click);
	   // 
	   // wizardAccountBetterConfiguration
	   // 
	   this.wizardAccountBetterConfiguration.Controls.Add(this.tableLayout_BetterConfiguration);
	   this.wizardAccountBetterConfiguration.Controls.Add(this.header_Services);
	   resources.ApplyResources(this.wizardAccountBetterConfiguration, "wizardAccountBetterConfiguration");
	   this.wizardAccountBetterConfiguration.Name = "wizardAccountBetterConfiguration";
	   this.wizardAccountBetterConfiguration.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardAccountBetterConfiguration_CloseFromBack);
	   this.wizardAccountBetterConfiguration.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardAccountBetterConfiguration_CloseFromNext);
	   this.wizardAccountBetterConfiguration.ShowFromNext += new System.EventHandler(this.wizardAccountBetterConfiguration_ShowFromNext);
	   // 
	   // tableLayout_BetterConfiguration
	   // 
	   resources.ApplyResources(this.tableLayout_BetterConfiguration, "tableLayout_BetterConfiguration");
	   this.tableLayout_BetterConfiguration.Controls.Add(this.group_BetterConfiguration_PopImap, 0, 0);
	   this.tableLayout_BetterConfiguration.Controls.Add(this.label_BetterConfiguration_Services, 0, 1);
	   this.tableLayout_BetterConfiguration.Controls.Add(this.dataGrid_BetterConfiguration_Services, 0, 2);
	   this.tableLayout_BetterConfiguration.Name = "tableLayout_BetterConfiguration";
	   // 
	   // group_BetterConfiguration_PopImap
	   // 
	   this.group_BetterConfiguration_PopImap.Controls.Add(this.label_BetterConfiguration_AccountType);
	   this.group_BetterConfiguration_PopImap.Controls.Add(this.tableLayoutPanel8);
	   resources.ApplyResources(this.group_BetterConfiguration_PopImap, "group_BetterConfiguration_PopImap");
	   this.group_BetterConfiguration_PopImap.Name = "group_BetterConfiguration_PopImap";
	   this.group_BetterConfiguration_PopImap.TabStop = false;
	   // 
	   // label_BetterConfiguration_AccountType
	   // 
	   resources.ApplyResources(this.label_BetterConfiguration_AccountType, "label_BetterConfiguration_AccountType");
	   this.label_BetterConfiguration_AccountType.Name = "label_BetterConfiguration_AccountType";
	   // 
	   // tableLayoutPanel8
	   // 
	   resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
	   this.tableLayoutPanel8.Controls.Add(this.radio_BetterConfiguration_Imap, 0, 0);
	   this.tableLayoutPanel8.Controls.Add(this.radio_BetterConfiguration_Pop3, 1, 0);
	   this.tableLayoutPanel8.Name = "tableLayoutPanel8";
	   // 
	   // radio_BetterConfiguration_Imap
	   // 
	   this.radio_BetterConfiguration_Imap.Checked = true;
	   resources.ApplyResources(this.radio_BetterConfiguration_Imap, "radio_BetterConfiguration_Imap");
	   this.radio_BetterConfiguration_Imap.Name = "radio_BetterConfiguration_Imap";
	   // 
	   // radio_BetterConfiguration_Pop3
	   // 
	   resources.ApplyResources(this.radio_BetterConfiguration_Pop3, "radio_BetterConfiguration_Pop3");
	   this.radio_BetterConfiguration_Pop3.Name = "radio_BetterConfiguration_Pop3";
	   // 
	   // label_BetterConfiguration_Services
	   // 
	   resources.ApplyResources(this.label_BetterConfiguration_Services, "label_BetterConfiguration_Services");
	   this.label_BetterConfiguration_Services.Name = "label_BetterConfiguration_Services";
	   // 
	   // dataGrid_BetterConfiguration_Services
	   // 
	   this.dataGrid_BetterConfiguration_Services.AutomaticallyResizeColumnsToFit = true;
	   this.dataGrid_BetterConfiguration_Services.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   resources.ApplyResources(this.dataGrid_BetterConfiguration_Services, "dataGrid_BetterConfiguration_Services");
	   this.dataGrid_BetterConfiguration_Services.Name = "dataGrid_BetterConfiguration_Services";
	   this.dataGrid_BetterConfiguration_Services.ShowColumnHeader = false;
	   this.dataGrid_BetterConfiguration_Services.CellClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_BetterConfiguration_CellClicked);
	   this.dataGrid_BetterConfiguration_Services.CellDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_BetterConfiguration_CellDoubleClicked);
	   this.dataGrid_BetterConfiguration_Services.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid_BetterConfiguration_KeyDown);
	   this.dataGrid_BetterConfiguration_Services.CellNeedImage += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.DataGrid_BetterConfiguration_Services_CellNeedImage);
	   // 
	   // header_Services
	   // 
	   resources.ApplyResources(this.header_Services, "header_Services");
	   this.header_Services.CausesValidation = false;
	   this.header_Services.Name = "header_Services";
	   // 
	   // wizardMboxImportPage
	   // 
	   this.wizardMboxImportPage.Controls.Add(this.tableLayoutPanel7);
	   this.wizardMboxImportPage.Controls.Add(this.header_Mbox_Header);
	   resources.ApplyResources(this.wizardMboxImportPage, "wizardMboxImportPage");
	   this.wizardMboxImportPage.IsFinishPage = true;
	   this.wizardMboxImportPage.Name = "wizardMboxImportPage";
	   this.wizardMboxImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardMboxImportPage_CloseFromBack);
	   this.wizardMboxImportPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardMboxImportPage_CloseFromNext);
	   this.wizardMboxImportPage.ShowFromNext += new System.EventHandler(this.wizardMboxImportPage_ShowFromNext);
	   // 
	   // tableLayoutPanel7
	   // 
	   resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
	   this.tableLayoutPanel7.Controls.Add(this.label_Mbox_SelectFile, 0, 0);
	   this.tableLayoutPanel7.Controls.Add(this.text_Mbox_Path, 0, 1);
	   this.tableLayoutPanel7.Controls.Add(this.button_Mbox_Browse, 1, 1);
	   this.tableLayoutPanel7.Controls.Add(this.label_Mbox_SelectMailFolder, 0, 3);
	   this.tableLayoutPanel7.Controls.Add(this.text_Mbox_Folder, 0, 4);
	   this.tableLayoutPanel7.Controls.Add(this.button_Mbox_SelectFolder, 1, 4);
	   this.tableLayoutPanel7.Name = "tableLayoutPanel7";
	   // 
	   // label_Mbox_SelectFile
	   // 
	   resources.ApplyResources(this.label_Mbox_SelectFile, "label_Mbox_SelectFile");
	   this.tableLayoutPanel7.SetColumnSpan(this.label_Mbox_SelectFile, 2);
	   this.label_Mbox_SelectFile.Name = "label_Mbox_SelectFile";
	   // 
	   // text_Mbox_Path
	   // 
	   resources.ApplyResources(this.text_Mbox_Path, "text_Mbox_Path");
	   this.text_Mbox_Path.Name = "text_Mbox_Path";
	   // 
	   // button_Mbox_Browse
	   // 
	   resources.ApplyResources(this.button_Mbox_Browse, "button_Mbox_Browse");
	   this.button_Mbox_Browse.Name = "button_Mbox_Browse";
	   this.button_Mbox_Browse.Click += new System.EventHandler(this.button_Mbox_Browse_Click);
	   // 
	   // label_Mbox_SelectMailFolder
	   // 
	   resources.ApplyResources(this.label_Mbox_SelectMailFolder, "label_Mbox_SelectMailFolder");
	   this.tableLayoutPanel7.SetColumnSpan(this.label_Mbox_SelectMailFolder, 2);
	   this.label_Mbox_SelectMailFolder.Name = "label_Mbox_SelectMailFolder";
	   // 
	   // text_Mbox_Folder
	   // 
	   resources.ApplyResources(this.text_Mbox_Folder, "text_Mbox_Folder");
	   this.text_Mbox_Folder.Name = "text_Mbox_Folder";
	   this.text_Mbox_Folder.ReadOnly = true;
	   // 
	   // button_Mbox_SelectFolder
	   // 
	   resources.ApplyResources(this.button_Mbox_SelectFolder, "button_Mbox_SelectFolder");
	   this.button_Mbox_SelectFolder.Name = "button_Mbox_SelectFolder";
	   this.button_Mbox_SelectFolder.Click += new System.EventHandler(this.button_Mbox_SelectFolder_Click);
	   // 
	   // header_Mbox_Header
	   // 
	   resources.ApplyResources(this.header_Mbox_Header, "header_Mbox_Header");
	   this.header_Mbox_Header.CausesValidation = false;
	   this.header_Mbox_Header.Name = "header_Mbox_Header";
	   // 
	   // wizardSelectFolderPage
	   // 
	   this.wizardSelectFolderPage.Controls.Add(this.tableLayoutPanel14);
	   this.wizardSelectFolderPage.Controls.Add(this.header_WindowsMail_SelectFolder);
	   resources.ApplyResources(this.wizardSelectFolderPage, "wizardSelectFolderPage");
	   this.wizardSelectFolderPage.IsFinishPage = true;
	   this.wizardSelectFolderPage.Name = "wizardSelectFolderPage";
	   this.wizardSelectFolderPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardSelectFolderPage_CloseFromBack);
	   this.wizardSelectFolderPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardSelectFolderPage_CloseFromNext);
	   this.wizardSelectFolderPage.ShowFromNext += new System.EventHandler(this.wizardSelectFolderPage_ShowFromNext);
	   // 
	   // tableLayoutPanel14
	   // 
	   resources.ApplyResources(this.tableLayoutPanel14, "tableLayoutPanel14");
	   this.tableLayoutPanel14.Controls.Add(this.radio_WindowsMailSelectFolder_DefaultFolders, 0, 0);
	   this.tableLayoutPanel14.Controls.Add(this.label_WindowsMailSelectFolder_Account, 1, 1);
	   this.tableLayoutPanel14.Controls.Add(this.combo_WindowsMailSelectFolder_Account, 1, 2);
	   this.tableLayoutPanel14.Controls.Add(this.controlCheckBoxImportRules, 1, 7);
	   this.tableLayoutPanel14.Controls.Add(this.radio_WindowsMailSelectFolder_SpecificFolder, 0, 4);
	   this.tableLayoutPanel14.Controls.Add(this.label_WindowsMailSelectFolder_DestinationFolder, 1, 5);
	   this.tableLayoutPanel14.Controls.Add(this.tableLayout_WindowsMailSelectFolder_SpecificFolder, 1, 6);
	   this.tableLayoutPanel14.Controls.Add(this.radio_WindowsMailSelectFolder_NewDataFile, 0, 8);
	   this.tableLayoutPanel14.Controls.Add(this.label_WindowsMailSelectFolder_NewDataFile, 1, 9);
	   this.tableLayoutPanel14.Controls.Add(this.tableLayout_WindowsMailSelectFolder_NewDataFile, 1, 10);
	   this.tableLayoutPanel14.Name = "tableLayoutPanel14";
	   // 
	   // radio_WindowsMailSelectFolder_DefaultFolders
	   // 
	   this.radio_WindowsMailSelectFolder_DefaultFolders.Checked = true;
	   this.tableLayoutPanel14.SetColumnSpan(this.radio_WindowsMailSelectFolder_DefaultFolders, 2);
	   resources.ApplyResources(this.radio_WindowsMailSelectFolder_DefaultFolders, "radio_WindowsMailSelectFolder_DefaultFolders");
	   this.radio_WindowsMailSelectFolder_DefaultFolders.Name = "radio_WindowsMailSelectFolder_DefaultFolders";
	   this.radio_WindowsMailSelectFolder_DefaultFolders.CheckedChanged += new System.EventHandler(this.radio_SelectFolder_CheckedChanged);
	   // 
	   // label_WindowsMailSelectFolder_Account
	   // 
	   resources.ApplyResources(this.label_WindowsMailSelectFolder_Account, "label_WindowsMailSelectFolder_Account");
	   this.label_WindowsMailSelectFolder_Account.Name = "label_WindowsMailSelectFolder_Account";
	   // 
	   // combo_WindowsMailSelectFolder_Account
	   // 
	   resources.ApplyResources(this.combo_WindowsMailSelectFolder_Account, "combo_WindowsMailSelectFolder_Account");
	   this.combo_WindowsMailSelectFolder_Account.Name = "combo_WindowsMailSelectFolder_Account";
	   // 
	   // controlCheckBoxImportRules
	   // 
	   resources.ApplyResources(this.controlCheckBoxImportRules, "controlCheckBoxImportRules");
	   this.controlCheckBoxImportRules.Name = "controlCheckBoxImportRules";
	   this.controlCheckBoxImportRules.Checked = true;
	   this.controlCheckBoxImportRules.CheckedChanged += new System.EventHandler(this.controlCheckBoxImportRules_CheckedChanged);
	   // 
	   // radio_WindowsMailSelectFolder_SpecificFolder
	   // 
	   this.tableLayoutPanel14.SetColumnSpan(this.radio_WindowsMailSelectFolder_SpecificFolder, 2);
	   resources.ApplyResources(this.radio_WindowsMailSelectFolder_SpecificFolder, "radio_WindowsMailSelectFolder_SpecificFolder");
	   this.radio_WindowsMailSelectFolder_SpecificFolder.Name = "radio_WindowsMailSelectFolder_SpecificFolder";
	   // 
	   // label_WindowsMailSelectFolder_DestinationFolder
	   // 
	   resources.ApplyResources(this.label_WindowsMailSelectFolder_DestinationFolder, "label_WindowsMailSelectFolder_DestinationFolder");
	   this.label_WindowsMailSelectFolder_DestinationFolder.Name = "label_WindowsMailSelectFolder_DestinationFolder";
	   // 
	   // tableLayout_WindowsMailSelectFolder_SpecificFolder
	   // 
	   resources.ApplyResources(this.tableLayout_WindowsMailSelectFolder_SpecificFolder, "tableLayout_WindowsMailSelectFolder_SpecificFolder");
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.Controls.Add(this.text_WindowsMailSelectFolder_SpecificFolder, 0, 1);
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.Controls.Add(this.button_WindowsMailSelectFolder_SelectFolder, 1, 1);
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.Name = "tableLayout_WindowsMailSelectFolder_SpecificFolder";
	   // 
	   // text_WindowsMailSelectFolder_SpecificFolder
	   // 
	   resources.ApplyResources(this.text_WindowsMailSelectFolder_SpecificFolder, "text_WindowsMailSelectFolder_SpecificFolder");
	   this.text_WindowsMailSelectFolder_SpecificFolder.Name = "text_WindowsMailSelectFolder_SpecificFolder";
	   this.text_WindowsMailSelectFolder_SpecificFolder.ReadOnly = true;
	   // 
	   // button_WindowsMailSelectFolder_SelectFolder
	   // 
	   resources.ApplyResources(this.button_WindowsMailSelectFolder_SelectFolder, "button_WindowsMailSelectFolder_SelectFolder");
	   this.button_WindowsMailSelectFolder_SelectFolder.Name = "button_WindowsMailSelectFolder_SelectFolder";
	   this.button_WindowsMailSelectFolder_SelectFolder.Click += new System.EventHandler(this.button_WindowsMailSelectFolder_SelectFolder_Click);
	   // 
	   // header_WindowsMail_SelectFolder
	   // 
	   resources.ApplyResources(this.header_WindowsMail_SelectFolder, "header_WindowsMail_SelectFolder");
	   this.header_WindowsMail_SelectFolder.CausesValidation = false;
	   this.header_WindowsMail_SelectFolder.Name = "header_WindowsMail_SelectFolder";
	   // 
	   // radio_WindowsMailSelectFolder_NewDataFile
	   // 
	   this.tableLayoutPanel14.SetColumnSpan(this.radio_WindowsMailSelectFolder_NewDataFile, 2);
	   resources.ApplyResources(this.radio_WindowsMailSelectFolder_NewDataFile, "radio_WindowsMailSelectFolder_NewDataFile");
	   this.radio_WindowsMailSelectFolder_NewDataFile.Name = "radio_WindowsMailSelectFolder_NewDataFile";
	   this.radio_WindowsMailSelectFolder_NewDataFile.CheckedChanged += new System.EventHandler(this.radio_SelectFolder_CheckedChanged);
	   // 
	   // label_WindowsMailSelectFolder_NewDataFile
	   // 
	   resources.ApplyResources(this.label_WindowsMailSelectFolder_NewDataFile, "label_WindowsMailSelectFolder_NewDataFile");
	   this.label_WindowsMailSelectFolder_NewDataFile.Name = "label_WindowsMailSelectFolder_NewDataFile";
	   // 
	   // tableLayout_WindowsMailSelectFolder_NewDataFile
	   // 
	   resources.ApplyResources(this.tableLayout_WindowsMailSelectFolder_NewDataFile, "tableLayout_WindowsMailSelectFolder_NewDataFile");
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.Controls.Add(this.text_WindowsMailSelectFolder_NewDataFile, 0, 1);
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.Controls.Add(this.button_WindowsMailSelectFolder_NewDataFile, 1, 1);
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.Name = "tableLayout_WindowsMailSelectFolder_NewDataFile";
	   // 
	   // text_WindowsMailSelectFolder_NewDataFile
	   // 
	   resources.ApplyResources(this.text_WindowsMailSelectFolder_NewDataFile, "text_WindowsMailSelectFolder_NewDataFile");
	   this.text_WindowsMailSelectFolder_NewDataFile.Name = "text_WindowsMailSelectFolder_NewDataFile";
	   this.text_WindowsMailSelectFolder_NewDataFile.ReadOnly = true;
	   // 
	   // button_WindowsMailSelectFolder_NewDataFile
	   // 
	   resources.ApplyResources(this.button_WindowsMailSelectFolder_NewDataFile, "button_WindowsMailSelectFolder_NewDataFile");
	   this.button_WindowsMailSelectFolder_NewDataFile.Name = "button_WindowsMailSelectFolder_NewDataFile";
	   this.button_WindowsMailSelectFolder_NewDataFile.Click += new System.EventHandler(this.button_WindowsMailSelectFolder_NewDataFile_Click);
	   // 
	   // wizardImportPage
	   // 
	   this.wizardImportPage.Controls.Add(this.panel2);
	   this.wizardImportPage.Controls.Add(this.header_ImportPage);
	   resources.ApplyResources(this.wizardImportPage, "wizardImportPage");
	   this.wizardImportPage.Name = "wizardImportPage";
	   this.wizardImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardImportPage_CloseFromBack);
	   this.wizardImportPage.ShowFromNext += new System.EventHandler(this.wizardImportPage_ShowFromNext);
	   // 
	   // panel2
	   // 
	   this.panel2.Controls.Add(this.treeView_Folders);
	   resources.ApplyResources(this.panel2, "panel2");
	   this.panel2.Name = "panel2";
	   // 
	   // treeView_Folders
	   // 
	   this.treeView_Folders.AllowNodeImageInvert = true;
	   this.treeView_Folders.AllowRoundedCorners = true;
	   this.treeView_Folders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   resources.ApplyResources(this.treeView_Folders, "treeView_Folders");
	   this.treeView_Folders.Name = "treeView_Folders";
	   this.treeView_Folders.SelectedInactiveNodeForeColor = System.Drawing.Color.Empty;
	   this.treeView_Folders.SelectedNodeForeColor = System.Drawing.Color.Empty;
	   this.treeView_Folders.ShowCheckboxes = true;
	   this.treeView_Folders.NodeCheckedChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeNodeEventArgs>(this.TreeView_Folders_NodeCheckedChanged);
	   // 
	   // header_ImportPage
	   // 
	   resources.ApplyResources(this.header_ImportPage, "header_ImportPage");
	   this.header_ImportPage.CausesValidation = false;
	   this.header_ImportPage.Name = "header_ImportPage";
	   // 
	   // wizardMigrationPage
	   // 
	   this.wizardMigrationPage.Controls.Add(this.tableLayout_Migration);
	   this.wizardMigrationPage.Controls.Add(this.header_MigrationPage);
	   resources.ApplyResources(this.wizardMigrationPage, "wizardMigrationPage");
	   this.wizardMigrationPage.IsFinishPage = true;
	   this.wizardMigrationPage.Name = "wizardMigrationPage";
	   this.wizardMigrationPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardMigrationPage_CloseFromBack);
	   this.wizardMigrationPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardMigrationPage_CloseFromNext);
	   // 
	   // tableLayout_Migration
	   // 
	   resources.ApplyResources(this.tableLayout_Migration, "tableLayout_Migration");
	   this.tableLayout_Migration.Controls.Add(this.controlDataGrid_Migration_Accounts, 0, 0);
	   this.tableLayout_Migration.Controls.Add(this.check_ImportSettings, 0, 1);
	   this.tableLayout_Migration.Controls.Add(this.controlCheckBoxImportAccountRules, 0, 2);
	   this.tableLayout_Migration.Name = "tableLayout_Migration";
	   // 
	   // controlDataGrid_Migration_Accounts
	   // 
	   resources.ApplyResources(this.controlDataGrid_Migration_Accounts, "controlDataGrid_Migration_Accounts");
	   this.controlDataGrid_Migration_Accounts.AutomaticallyResizeColumnsToFit = true;
	   this.controlDataGrid_Migration_Accounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   this.controlDataGrid_Migration_Accounts.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.AllCells;
	   this.controlDataGrid_Migration_Accounts.FullRowSelect = true;
	   this.controlDataGrid_Migration_Accounts.HideSelection = true;
	   this.controlDataGrid_Migration_Accounts.Name = "controlDataGrid_Migration_Accounts";
	   this.controlDataGrid_Migration_Accounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.controlDataGrid_Migration_Accounts_KeyDown);
	   // 
	   // check_ImportSettings
	   // 
	   resources.ApplyResources(this.check_ImportSettings, "check_ImportSettings");
	   this.check_ImportSettings.Name = "check_ImportSettings";
	   // 
	   // controlCheckBoxImportAccountRules
	   // 
	   resources.ApplyResources(this.controlCheckBoxImportAccountRules, "controlCheckBoxImportAccountRules");
	   this.controlCheckBoxImportAccountRules.Name = "controlCheckBoxImportAccountRules";
	   this.controlCheckBoxImportAccountRules.Checked = true;
	   // 
	   // header_MigrationPage
	   // 
	   resources.ApplyResources(this.header_MigrationPage, "header_MigrationPage");
	   this.header_MigrationPage.CausesValidation = false;
	   this.header_MigrationPage.Name = "header_MigrationPage";
	   // 
	   // wizardImportOrMigrationPage
	   // 
	   this.wizardImportOrMigrationPage.Controls.Add(this.tableLayoutPanel12);
	   this.wizardImportOrMigrationPage.Controls.Add(this.header_ImportOrMigrationPage);
	   resources.ApplyResources(this.wizardImportOrMigrationPage, "wizardImportOrMigrationPage");
	   this.wizardImportOrMigrationPage.Name = "wizardImportOrMigrationPage";
	   this.wizardImportOrMigrationPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardImportOrMigrationPage_CloseFromBack);
	   this.wizardImportOrMigrationPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardImportOrMigrationPage_CloseFromNext);
	   this.wizardImportOrMigrationPage.ShowFromNext += new System.EventHandler(this.wizardImportOrMigrationPage_ShowFromNext);
	   // 
	   // tableLayoutPanel12
	   // 
	   resources.ApplyResources(this.tableLayoutPanel12, "tableLayoutPanel12");
	   this.tableLayoutPanel12.Controls.Add(this.radio_ImportOrMigration_Migration, 0, 0);
	   this.tableLayoutPanel12.Controls.Add(this.label_WindowsMailImportOrMigration_ImportAccounts, 0, 1);
	   this.tableLayoutPanel12.Controls.Add(this.radio_ImportOrMigration_Import, 0, 2);
	   this.tableLayoutPanel12.Controls.Add(this.label_WindowsMailImportOrMigration_ImportFolders, 0, 3);
	   this.tableLayoutPanel12.Controls.Add(this.label_FullDiskAccessTitle, 0, 5);
	   this.tableLayoutPanel12.Controls.Add(this.label_FullDiskAccessDescription, 0, 6);
	   this.tableLayoutPanel12.Controls.Add(this.image_FullDiskAccessStatus, 1, 7);
	   this.tableLayoutPanel12.Controls.Add(this.label_FullDiskAccessStatus, 2, 7);
	   this.tableLayoutPanel12.Controls.Add(this.button_FullDiskAccessOpen, 3, 7);
	   this.tableLayoutPanel12.Name = "tableLayoutPanel12";
	   // 
	   // radio_ImportOrMigration_Migration
	   // 
	   this.radio_ImportOrMigration_Migration.Checked = true;
	   this.tableLayoutPanel12.SetColumnSpan(this.radio_ImportOrMigration_Migration, 4);
	   resources.ApplyResources(this.radio_ImportOrMigration_Migration, "radio_ImportOrMigration_Migration");
	   this.radio_ImportOrMigration_Migration.Name = "radio_ImportOrMigration_Migration";
	   // 
	   // label_WindowsMailImportOrMigration_ImportAccounts
	   // 
	   resources.ApplyResources(this.label_WindowsMailImportOrMigration_ImportAccounts, "label_WindowsMailImportOrMigration_ImportAccounts");
	   this.tableLayoutPanel12.SetColumnSpan(this.label_WindowsMailImportOrMigration_ImportAccounts, 4);
	   this.label_WindowsMailImportOrMigration_ImportAccounts.Name = "label_WindowsMailImportOrMigration_ImportAccounts";
	   // 
	   // radio_ImportOrMigration_Import
	   // 
	   this.tableLayoutPanel12.SetColumnSpan(this.radio_ImportOrMigration_Import, 4);
	   resources.ApplyResources(this.radio_ImportOrMigration_Import, "radio_ImportOrMigration_Import");
	   this.radio_ImportOrMigration_Import.Name = "radio_ImportOrMigration_Import";
	   // 
	   // label_WindowsMailImportOrMigration_ImportFolders
	   // 
	   resources.ApplyResources(this.label_WindowsMailImportOrMigration_ImportFolders, "label_WindowsMailImportOrMigration_ImportFolders");
	   this.tableLayoutPanel12.SetColumnSpan(this.label_WindowsMailImportOrMigration_ImportFolders, 4);
	   this.label_WindowsMailImportOrMigration_ImportFolders.Name = "label_WindowsMailImportOrMigration_ImportFolders";
	   // 
	   // label_FullDiskAccessTitle
	   // 
	   resources.ApplyResources(this.label_FullDiskAccessTitle, "label_FullDiskAccessTitle");
	   this.tableLayoutPanel12.SetColumnSpan(this.label_FullDiskAccessTitle, 4);
	   this.label_FullDiskAccessTitle.Name = "label_FullDiskAccessTitle";
	   // 
	   // label_FullDiskAccessDescription
	   // 
	   resources.ApplyResources(this.label_FullDiskAccessDescription, "label_FullDiskAccessDescription");
	   this.tableLayoutPanel12.SetColumnSpan(this.label_FullDiskAccessDescription, 4);
	   this.label_FullDiskAccessDescription.Name = "label_FullDiskAccessDescription";
	   // 
	   // image_FullDiskAccessStatus
	   // 
	   resources.ApplyResources(this.image_FullDiskAccessStatus, "image_FullDiskAccessStatus");
	   this.image_FullDiskAccessStatus.Name = "image_FullDiskAccessStatus";
	   this.image_FullDiskAccessStatus.TabStop = false;
	   // 
	   // label_FullDiskAccessStatus
	   // 
	   resources.ApplyResources(this.label_FullDiskAccessStatus, "label_FullDiskAccessStatus");
	   this.label_FullDiskAccessStatus.Name = "label_FullDiskAccessStatus";
	   // 
	   // button_FullDiskAccessOpen
	   // 
	   resources.ApplyResources(this.button_FullDiskAccessOpen, "button_FullDiskAccessOpen");
	   this.button_FullDiskAccessOpen.Name = "button_FullDiskAccessOpen";
	   this.button_FullDiskAccessOpen.Click += new System.EventHandler(this.button_FullDiskAccessOpen_Click);
	   // 
	   // header_ImportOrMigrationPage
	   // 
	   resources.ApplyResources(this.header_ImportOrMigrationPage, "header_ImportOrMigrationPage");
	   this.header_ImportOrMigrationPage.CausesValidation = false;
	   this.header_ImportOrMigrationPage.Name = "header_ImportOrMigrationPage";
	   this.header_ImportOrMigrationPage.TabStop = false;
	   // 
	   // wizardEmlImportPage
	   // 
	   this.wizardEmlImportPage.Controls.Add(this.tableLayoutPanel4);
	   this.wizardEmlImportPage.Controls.Add(this.header_EML_Header);
	   resources.ApplyResources(this.wizardEmlImportPage, "wizardEmlImportPage");
	   this.wizardEmlImportPage.IsFinishPage = true;
	   this.wizardEmlImportPage.Name = "wizardEmlImportPage";
	   this.wizardEmlImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardEmlImportPage_CloseFromBack);
	   this.wizardEmlImportPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardEmlImportPage_CloseFromNext);
	   this.wizardEmlImportPage.ShowFromNext += new System.EventHandler(this.wizardEmlImportPage_ShowFromNext);
	   // 
	   // tableLayoutPanel4
	   // 
	   resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
	   this.tableLayoutPanel4.Controls.Add(this.label_EML_SelectFolder, 0, 0);
	   this.tableLayoutPanel4.Controls.Add(this.text_EML_Path, 0, 1);
	   this.tableLayoutPanel4.Controls.Add(this.button_EML_Browse, 1, 1);
	   this.tableLayoutPanel4.Controls.Add(this.check_EML_Subfolders, 0, 2);
	   this.tableLayoutPanel4.Controls.Add(this.label_EML_SelectMailFolder, 0, 4);
	   this.tableLayoutPanel4.Controls.Add(this.text_EML_Folder, 0, 5);
	   this.tableLayoutPanel4.Controls.Add(this.button_EML_SelectFolder, 1, 5);
	   this.tableLayoutPanel4.Name = "tableLayoutPanel4";
	   // 
	   // label_EML_SelectFolder
	   // 
	   resources.ApplyResources(this.label_EML_SelectFolder, "label_EML_SelectFolder");
	   this.tableLayoutPanel4.SetColumnSpan(this.label_EML_SelectFolder, 2);
	   this.label_EML_SelectFolder.Name = "label_EML_SelectFolder";
	   // 
	   // text_EML_Path
	   // 
	   resources.ApplyResources(this.text_EML_Path, "text_EML_Path");
	   this.text_EML_Path.Name = "text_EML_Path";
	   // 
	   // button_EML_Browse
	   // 
	   resources.ApplyResources(this.button_EML_Browse, "button_EML_Browse");
	   this.button_EML_Browse.Name = "button_EML_Browse";
	   this.button_EML_Browse.Click += new System.EventHandler(this.button_EML_Browse_Click);
	   // 
	   // check_EML_Subfolders
	   // 
	   resources.ApplyResources(this.check_EML_Subfolders, "check_EML_Subfolders");
	   this.check_EML_Subfolders.Name = "check_EML_Subfolders";
	   // 
	   // label_EML_SelectMailFolder
	   // 
	   resources.ApplyResources(this.label_EML_SelectMailFolder, "label_EML_SelectMailFolder");
	   this.tableLayoutPanel4.SetColumnSpan(this.label_EML_SelectMailFolder, 2);
	   this.label_EML_SelectMailFolder.Name = "label_EML_SelectMailFolder";
	   // 
	   // text_EML_Folder
	   // 
	   resources.ApplyResources(this.text_EML_Folder, "text_EML_Folder");
	   this.text_EML_Folder.Name = "text_EML_Folder";
	   this.text_EML_Folder.ReadOnly = true;
	   // 
	   // button_EML_SelectFolder
	   // 
	   resources.ApplyResources(this.button_EML_SelectFolder, "button_EML_SelectFolder");
	   this.button_EML_SelectFolder.Name = "button_EML_SelectFolder";
	   this.button_EML_SelectFolder.Click += new System.EventHandler(this.button_EML_SelectFolder_Click);
	   // 
	   // header_EML_Header
	   // 
	   resources.ApplyResources(this.header_EML_Header, "header_EML_Header");
	   this.header_EML_Header.CausesValidation = false;
	   this.header_EML_Header.Name = "header_EML_Header";
	   // 
	   // wizardCsvImportPage2
	   // 
	   this.wizardCsvImportPage2.Controls.Add(this.tableLayoutPanel9);
	   this.wizardCsvImportPage2.Controls.Add(this.header_CSV_Header2);
	   resources.ApplyResources(this.wizardCsvImportPage2, "wizardCsvImportPage2");
	   this.wizardCsvImportPage2.IsFinishPage = true;
	   this.wizardCsvImportPage2.Name = "wizardCsvImportPage2";
	   this.wizardCsvImportPage2.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardCsvImportPage2_CloseFromBack);
	   this.wizardCsvImportPage2.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardCsvImportPage2_CloseFromNext);
	   this.wizardCsvImportPage2.ShowFromNext += new System.EventHandler(this.wizardCsvImportPage2_ShowFromNext);
	   // 
	   // tableLayoutPanel9
	   // 
	   resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
	   this.tableLayoutPanel9.Controls.Add(this.dataGrid_Csv_ImportContacts, 0, 0);
	   this.tableLayoutPanel9.Controls.Add(this.label_Csv_Encoding, 0, 1);
	   this.tableLayoutPanel9.Controls.Add(this.combo_Csv_Encoding, 1, 1);
	   this.tableLayoutPanel9.Controls.Add(this.check_Csv_ResolveFirstLine, 0, 2);
	   this.tableLayoutPanel9.Controls.Add(this.check_Csv_HideEmptyColumns, 2, 2);
	   this.tableLayoutPanel9.Name = "tableLayoutPanel9";
	   // 
	   // dataGrid_Csv_ImportContacts
	   // 
	   resources.ApplyResources(this.dataGrid_Csv_ImportContacts, "dataGrid_Csv_ImportContacts");
	   this.dataGrid_Csv_ImportContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   this.tableLayoutPanel9.SetColumnSpan(this.dataGrid_Csv_ImportContacts, 3);
	   this.dataGrid_Csv_ImportContacts.Name = "dataGrid_Csv_ImportContacts";
	   this.dataGrid_Csv_ImportContacts.DrawColumnHeader += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DrawDataGridColumnHeaderEventArgs>(this.dataGrid_Csv_ImportContacts_DrawColumnHeader);
	   this.dataGrid_Csv_ImportContacts.ColumnHeaderClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumnHeaderClickedEventArgs>(this.dataGrid_Csv_ImportContacts_ColumnHeaderClicked);
	   this.dataGrid_Csv_ImportContacts.CellNeedText += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.dataGrid_Csv_ImportContacts_CellNeedText);
	   // 
	   // label_Csv_Encoding
	   // 
	   resources.ApplyResources(this.label_Csv_Encoding, "label_Csv_Encoding");
	   this.label_Csv_Encoding.Name = "label_Csv_Encoding";
	   // 
	   // combo_Csv_Encoding
	   // 
	   this.tableLayoutPanel9.SetColumnSpan(this.combo_Csv_Encoding, 2);
	   resources.ApplyResources(this.combo_Csv_Encoding, "combo_Csv_Encoding");
	   this.combo_Csv_Encoding.Name = "combo_Csv_Encoding";
	   this.combo_Csv_Encoding.SelectedIndexChanged += new System.EventHandler(this.combo_Csv_Encoding_SelectedIndexChanged);
	   // 
	   // check_Csv_ResolveFirstLine
	   // 
	   this.tableLayoutPanel9.SetColumnSpan(this.check_Csv_ResolveFirstLine, 2);
	   resources.ApplyResources(this.check_Csv_ResolveFirstLine, "check_Csv_ResolveFirstLine");
	   this.check_Csv_ResolveFirstLine.Name = "check_Csv_ResolveFirstLine";
	   this.check_Csv_ResolveFirstLine.CheckedChanged += new System.EventHandler(this.check_Csv_ResolveFirstLine_CheckedChanged);
	   // 
	   // check_Csv_HideEmptyColumns
	   // 
	   resources.ApplyResources(this.check_Csv_HideEmptyColumns, "check_Csv_HideEmptyColumns");
	   this.check_Csv_HideEmptyColumns.Name = "check_Csv_HideEmptyColumns";
	   this.check_Csv_HideEmptyColumns.CheckedChanged += new System.EventHandler(this.check_Csv_HideEmptyColumns_CheckedChanged);
	   // 
	   // header_CSV_Header2
	   // 
	   resources.ApplyResources(this.header_CSV_Header2, "header_CSV_Header2");
	   this.header_CSV_Header2.CausesValidation = false;
	   this.header_CSV_Header2.Name = "header_CSV_Header2";
	   // 
	   // wizardCsvImportPage1
	   // 
	   this.wizardCsvImportPage1.Controls.Add(this.table_Csv_Main);
	   this.wizardCsvImportPage1.Controls.Add(this.header_CSV_Header1);
	   resources.ApplyResources(this.wizardCsvImportPage1, "wizardCsvImportPage1");
	   this.wizardCsvImportPage1.Name = "wizardCsvImportPage1";
	   this.wizardCsvImportPage1.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardCsvImportPage_CloseFromBack);
	   this.wizardCsvImportPage1.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardCsvImportPage1_CloseFromNext);
	   this.wizardCsvImportPage1.ShowFromNext += new System.EventHandler(this.wizardCsvImportPage1_ShowFromNext);
	   // 
	   // table_Csv_Main
	   // 
	   resources.ApplyResources(this.table_Csv_Main, "table_Csv_Main");
	   this.table_Csv_Main.Controls.Add(this.label_Csv_SelectSourceFile, 0, 0);
	   this.table_Csv_Main.Controls.Add(this.textBox_Csv_SelectFile, 0, 1);
	   this.table_Csv_Main.Controls.Add(this.button_Csv_SelectFile, 1, 1);
	   this.table_Csv_Main.Controls.Add(this.check_Csv_AutoDetectDelimiter, 0, 3);
	   this.table_Csv_Main.Controls.Add(this.check_Csv_SemicolonDelimiter, 0, 4);
	   this.table_Csv_Main.Controls.Add(this.label_Csv_TargetFolder, 0, 7);
	   this.table_Csv_Main.Controls.Add(this.textBox_Csv_TargetFolder, 0, 8);
	   this.table_Csv_Main.Controls.Add(this.button_Csv_TargetFolder, 1, 8);
	   this.table_Csv_Main.Name = "table_Csv_Main";
	   // 
	   // label_Csv_SelectSourceFile
	   // 
	   resources.ApplyResources(this.label_Csv_SelectSourceFile, "label_Csv_SelectSourceFile");
	   this.table_Csv_Main.SetColumnSpan(this.label_Csv_SelectSourceFile, 2);
	   this.label_Csv_SelectSourceFile.Name = "label_Csv_SelectSourceFile";
	   // 
	   // textBox_Csv_SelectFile
	   // 
	   resources.ApplyResources(this.textBox_Csv_SelectFile, "textBox_Csv_SelectFile");
	   this.textBox_Csv_SelectFile.Name = "textBox_Csv_SelectFile";
	   // 
	   // button_Csv_SelectFile
	   // 
	   resources.ApplyResources(this.button_Csv_SelectFile, "button_Csv_SelectFile");
	   this.button_Csv_SelectFile.Name = "button_Csv_SelectFile";
	   this.button_Csv_SelectFile.Click += new System.EventHandler(this.button_Csv_SelectFile_Click);
	   // 
	   // check_Csv_AutoDetectDelimiter
	   // 
	   this.check_Csv_AutoDetectDelimiter.Checked = true;
	   this.check_Csv_AutoDetectDelimiter.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.check_Csv_AutoDetectDelimiter, "check_Csv_AutoDetectDelimiter");
	   this.check_Csv_AutoDetectDelimiter.Name = "check_Csv_AutoDetectDelimiter";
	   this.check_Csv_AutoDetectDelimiter.CheckedChanged += new System.EventHandler(this.check_Csv_AutoDetectDelimiter_CheckedChanged);
	   // 
	   // check_Csv_SemicolonDelimiter
	   // 
	   resources.ApplyResources(this.check_Csv_SemicolonDelimiter, "check_Csv_SemicolonDelimiter");
	   this.check_Csv_SemicolonDelimiter.Name = "check_Csv_SemicolonDelimiter";
	   // 
	   // label_Csv_TargetFolder
	   // 
	   resources.ApplyResources(this.label_Csv_TargetFolder, "label_Csv_TargetFolder");
	   this.label_Csv_TargetFolder.Name = "label_Csv_TargetFolder";
	   // 
	   // textBox_Csv_TargetFolder
	   // 
	   resources.ApplyResources(this.textBox_Csv_TargetFolder, "textBox_Csv_TargetFolder");
	   this.textBox_Csv_TargetFolder.Name = "textBox_Csv_TargetFolder";
	   this.textBox_Csv_TargetFolder.ReadOnly = true;
	   // 
	   // button_Csv_TargetFolder
	   // 
	   resources.ApplyResources(this.button_Csv_TargetFolder, "button_Csv_TargetFolder");
	   this.button_Csv_TargetFolder.Name = "button_Csv_TargetFolder";
	   this.button_Csv_TargetFolder.Click += new System.EventHandler(this.button_Csv_TargetFolder_Click);
	   // 
	   // header_CSV_Header1
	   // 
	   resources.ApplyResources(this.header_CSV_Header1, "header_CSV_Header1");
	   this.header_CSV_Header1.CausesValidation = false;
	   this.header_CSV_Header1.Name = "header_CSV_Header1";
	   // 
	   // wizardICSNotePage
	   // 
	   this.wizardICSNotePage.Controls.Add(this.tableLayoutPanelEx1);
	   this.wizardICSNotePage.Controls.Add(this.header_vNote_HEADER);
	   resources.ApplyResources(this.wizardICSNotePage, "wizardICSNotePage");
	   this.wizardICSNotePage.IsFinishPage = true;
	   this.wizardICSNotePage.Name = "wizardICSNotePage";
	   this.wizardICSNotePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardICSNotePage_CloseFromBack);
	   this.wizardICSNotePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardICSNotePage_CloseFromNext);
	   this.wizardICSNotePage.ShowFromNext += new System.EventHandler(this.wizardICSNotePage_ShowFromNext);
	   // 
	   // tableLayoutPanelEx1
	   // 
	   resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
	   this.tableLayoutPanelEx1.Controls.Add(this.label2, 0, 0);
	   this.tableLayoutPanelEx1.Controls.Add(this.text_vNote_ImportFile, 0, 1);
	   this.tableLayoutPanelEx1.Controls.Add(this.button_vNote_SelectFile, 1, 1);
	   this.tableLayoutPanelEx1.Controls.Add(this.label_vNote_SelectNoteFolder, 0, 2);
	   this.tableLayoutPanelEx1.Controls.Add(this.textBox_vNote_SelectNoteFolder, 0, 3);
	   this.tableLayoutPanelEx1.Controls.Add(this.button_vNote_SelectNoteFolder, 1, 3);
	   this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
	   // 
	   // label2
	   // 
	   resources.ApplyResources(this.label2, "label2");
	   this.tableLayoutPanelEx1.SetColumnSpan(this.label2, 2);
	   this.label2.Name = "label2";
	   // 
	   // text_vNote_ImportFile
	   // 
	   resources.ApplyResources(this.text_vNote_ImportFile, "text_vNote_ImportFile");
	   this.text_vNote_ImportFile.Name = "text_vNote_ImportFile";
	   // 
	   // button_vNote_SelectFile
	   // 
	   resources.ApplyResources(this.button_vNote_SelectFile, "button_vNote_SelectFile");
	   this.button_vNote_SelectFile.Name = "button_vNote_SelectFile";
	   this.button_vNote_SelectFile.Click += new System.EventHandler(this.button_vNote_SelectFile_Click);
	   // 
	   // label_vNote_SelectNoteFolder
	   // 
	   resources.ApplyResources(this.label_vNote_SelectNoteFolder, "label_vNote_SelectNoteFolder");
	   this.tableLayoutPanelEx1.SetColumnSpan(this.label_vNote_SelectNoteFolder, 2);
	   this.label_vNote_SelectNoteFolder.Name = "label_vNote_SelectNoteFolder";
	   // 
	   // textBox_vNote_SelectNoteFolder
	   // 
	   resources.ApplyResources(this.textBox_vNote_SelectNoteFolder, "textBox_vNote_SelectNoteFolder");
	   this.textBox_vNote_SelectNoteFolder.Name = "textBox_vNote_SelectNoteFolder";
	   this.textBox_vNote_SelectNoteFolder.ReadOnly = true;
	   // 
	   // button_vNote_SelectNoteFolder
	   // 
	   resources.ApplyResources(this.button_vNote_SelectNoteFolder, "button_vNote_SelectNoteFolder");
	   this.button_vNote_SelectNoteFolder.Name = "button_vNote_SelectNoteFolder";
	   this.button_vNote_SelectNoteFolder.Click += new System.EventHandler(this.button_vNote_SelectNoteFolder_Click);
	   // 
	   // header_vNote_HEADER
	   // 
	   resources.ApplyResources(this.header_vNote_HEADER, "header_vNote_HEADER");
	   this.header_vNote_HEADER.CausesValidation = false;
	   this.header_vNote_HEADER.Name = "header_vNote_HEADER";
	   // 
	   // wizardVCFImportPage
	   // 
	   this.wizardVCFImportPage.Controls.Add(this.table_VCF_Main);
	   this.wizardVCFImportPage.Controls.Add(this.header_VCF_Header);
	   resources.ApplyResources(this.wizardVCFImportPage, "wizardVCFImportPage");
	   this.wizardVCFImportPage.IsFinishPage = true;
	   this.wizardVCFImportPage.Name = "wizardVCFImportPage";
	   this.wizardVCFImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardVCFImportPage_CloseFromBack);
	   this.wizardVCFImportPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardVCFImportPage_CloseFromNext);
	   this.wizardVCFImportPage.ShowFromNext += new System.EventHandler(this.wizardVCFImportPage_ShowFromNext);
	   this.wizardVCFImportPage.Click += new System.EventHandler(this.button_VCF_SelectFolder_Click);
	   // 
	   // table_VCF_Main
	   // 
	   resources.ApplyResources(this.table_VCF_Main, "table_VCF_Main");
	   this.table_VCF_Main.Controls.Add(this.label_VCF_SelectSourceFolder, 0, 0);
	   this.table_VCF_Main.Controls.Add(this.textBox_VCF_SelectFolder, 0, 1);
	   this.table_VCF_Main.Controls.Add(this.button_VCF_SelectFolder, 1, 1);
	   this.table_VCF_Main.Controls.Add(this.checkBox_VCF_IncludeSubfolders, 0, 2);
	   this.table_VCF_Main.Controls.Add(this.checkBox_VCF_PreserveDirectoryStructure, 0, 3);
	   this.table_VCF_Main.Controls.Add(this.label_VCF_TargetFolder, 0, 6);
	   this.table_VCF_Main.Controls.Add(this.text_VCF_TargetFolder, 0, 7);
	   this.table_VCF_Main.Controls.Add(this.button_VCF_TargetFolder, 1, 7);
	   this.table_VCF_Main.Name = "table_VCF_Main";
	   // 
	   // label_VCF_SelectSourceFolder
	   // 
	   resources.ApplyResources(this.label_VCF_SelectSourceFolder, "label_VCF_SelectSourceFolder");
	   this.table_VCF_Main.SetColumnSpan(this.label_VCF_SelectSourceFolder, 2);
	   this.label_VCF_SelectSourceFolder.Name = "label_VCF_SelectSourceFolder";
	   // 
	   // textBox_VCF_SelectFolder
	   // 
	   resources.ApplyResources(this.textBox_VCF_SelectFolder, "textBox_VCF_SelectFolder");
	   this.textBox_VCF_SelectFolder.Name = "textBox_VCF_SelectFolder";
	   // 
	   // button_VCF_SelectFolder
	   // 
	   resources.ApplyResources(this.button_VCF_SelectFolder, "button_VCF_SelectFolder");
	   this.button_VCF_SelectFolder.Name = "button_VCF_SelectFolder";
	   this.button_VCF_SelectFolder.Click += new System.EventHandler(this.button_VCF_SelectFolder_Click);
	   // 
	   // checkBox_VCF_IncludeSubfolders
	   // 
	   resources.ApplyResources(this.checkBox_VCF_IncludeSubfolders, "checkBox_VCF_IncludeSubfolders");
	   this.checkBox_VCF_IncludeSubfolders.Name = "checkBox_VCF_IncludeSubfolders";
	   this.checkBox_VCF_IncludeSubfolders.CheckedChanged += new System.EventHandler(this.checkBox_VCF_IncludeSubfolders_CheckedChanged);
	   // 
	   // checkBox_VCF_PreserveDirectoryStructure
	   // 
	   this.checkBox_VCF_PreserveDirectoryStructure.Checked = true;
	   this.checkBox_VCF_PreserveDirectoryStructure.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.checkBox_VCF_PreserveDirectoryStructure, "checkBox_VCF_PreserveDirectoryStructure");
	   this.checkBox_VCF_PreserveDirectoryStructure.Name = "checkBox_VCF_PreserveDirectoryStructure";
	   // 
	   // label_VCF_TargetFolder
	   // 
	   resources.ApplyResources(this.label_VCF_TargetFolder, "label_VCF_TargetFolder");
	   this.label_VCF_TargetFolder.Name = "label_VCF_TargetFolder";
	   // 
	   // text_VCF_TargetFolder
	   // 
	   resources.ApplyResources(this.text_VCF_TargetFolder, "text_VCF_TargetFolder");
	   this.text_VCF_TargetFolder.Name = "text_VCF_TargetFolder";
	   this.text_VCF_TargetFolder.ReadOnly = true;
	   // 
	   // button_VCF_TargetFolder
	   // 
	   resources.ApplyResources(this.button_VCF_TargetFolder, "button_VCF_TargetFolder");
	   this.button_VCF_TargetFolder.Name = "button_VCF_TargetFolder";
	   this.button_VCF_TargetFolder.Click += new System.EventHandler(this.button_VCF_TargetFolder_Click);
	   // 
	   // header_VCF_Header
	   // 
	   resources.ApplyResources(this.header_VCF_Header, "header_VCF_Header");
	   this.header_VCF_Header.CausesValidation = false;
	   this.header_VCF_Header.Name = "header_VCF_Header";
	   // 
	   // wizardICSImportPage
	   // 
	   this.wizardICSImportPage.Controls.Add(this.tableLayoutPanel13);
	   this.wizardICSImportPage.Controls.Add(this.header_ICS_Header);
	   resources.ApplyResources(this.wizardICSImportPage, "wizardICSImportPage");
	   this.wizardICSImportPage.IsFinishPage = true;
	   this.wizardICSImportPage.Name = "wizardICSImportPage";
	   this.wizardICSImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardICSImportPage_CloseFromBack);
	   this.wizardICSImportPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardICSImportPage_CloseFromNext);
	   this.wizardICSImportPage.ShowFromNext += new System.EventHandler(this.wizardICSImportPage_ShowFromNext);
	   // 
	   // tableLayoutPanel13
	   // 
	   resources.ApplyResources(this.tableLayoutPanel13, "tableLayoutPanel13");
	   this.tableLayoutPanel13.Controls.Add(this.label_ICS_SelectFile, 0, 0);
	   this.tableLayoutPanel13.Controls.Add(this.text_ICS_ImportFile, 0, 1);
	   this.tableLayoutPanel13.Controls.Add(this.button_ICS_SelectFile, 1, 1);
	   this.tableLayoutPanel13.Controls.Add(this.label_ICS_SelectCalendarFolder, 0, 2);
	   this.tableLayoutPanel13.Controls.Add(this.textBox_ICS_SelectCalendarFolder, 0, 3);
	   this.tableLayoutPanel13.Controls.Add(this.button_ICS_SelectCalendarFolder, 1, 3);
	   this.tableLayoutPanel13.Name = "tableLayoutPanel13";
	   // 
	   // label_ICS_SelectFile
	   // 
	   resources.ApplyResources(this.label_ICS_SelectFile, "label_ICS_SelectFile");
	   this.tableLayoutPanel13.SetColumnSpan(this.label_ICS_SelectFile, 2);
	   this.label_ICS_SelectFile.Name = "label_ICS_SelectFile";
	   // 
	   // text_ICS_ImportFile
	   // 
	   resources.ApplyResources(this.text_ICS_ImportFile, "text_ICS_ImportFile");
	   this.text_ICS_ImportFile.Name = "text_ICS_ImportFile";
	   // 
	   // button_ICS_SelectFile
	   // 
	   resources.ApplyResources(this.button_ICS_SelectFile, "button_ICS_SelectFile");
	   this.button_ICS_SelectFile.Name = "button_ICS_SelectFile";
	   this.button_ICS_SelectFile.Click += new System.EventHandler(this.button_ICS_SelectFile_Click);
	   // 
	   // label_ICS_SelectCalendarFolder
	   // 
	   resources.ApplyResources(this.label_ICS_SelectCalendarFolder, "label_ICS_SelectCalendarFolder");
	   this.tableLayoutPanel13.SetColumnSpan(this.label_ICS_SelectCalendarFolder, 2);
	   this.label_ICS_SelectCalendarFolder.Name = "label_ICS_SelectCalendarFolder";
	   // 
	   // textBox_ICS_SelectCalendarFolder
	   // 
	   resources.ApplyResources(this.textBox_ICS_SelectCalendarFolder, "textBox_ICS_SelectCalendarFolder");
	   this.textBox_ICS_SelectCalendarFolder.Name = "textBox_ICS_SelectCalendarFolder";
	   this.textBox_ICS_SelectCalendarFolder.ReadOnly = true;
	   // 
	   // button_ICS_SelectCalendarFolder
	   // 
	   resources.ApplyResources(this.button_ICS_SelectCalendarFolder, "button_ICS_SelectCalendarFolder");
	   this.button_ICS_SelectCalendarFolder.Name = "button_ICS_SelectCalendarFolder";
	   this.button_ICS_SelectCalendarFolder.Click += new System.EventHandler(this.button_ICS_SelectCalendarFolder_Click);
	   // 
	   // header_ICS_Header
	   // 
	   resources.ApplyResources(this.header_ICS_Header, "header_ICS_Header");
	   this.header_ICS_Header.CausesValidation = false;
	   this.header_ICS_Header.Name = "header_ICS_Header";
	   // 
	   // wizardTheBatImportPage
	   // 
	   this.wizardTheBatImportPage.Controls.Add(this.tableLayoutPanel5);
	   this.wizardTheBatImportPage.Controls.Add(this.header_Bat_Header);
	   resources.ApplyResources(this.wizardTheBatImportPage, "wizardTheBatImportPage");
	   this.wizardTheBatImportPage.IsFinishPage = true;
	   this.wizardTheBatImportPage.Name = "wizardTheBatImportPage";
	   this.wizardTheBatImportPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardTheBatImportPage_CloseFromBack);
	   this.wizardTheBatImportPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardTheBatImportPage_CloseFromNext);
	   this.wizardTheBatImportPage.ShowFromNext += new System.EventHandler(this.wizardTheBatImportPage_ShowFromNext);
	   // 
	   // tableLayoutPanel5
	   // 
	   resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
	   this.tableLayoutPanel5.Controls.Add(this.label_Bat_SelectMailFolder, 0, 0);
	   this.tableLayoutPanel5.Controls.Add(this.text_Bat_Folder, 0, 1);
	   this.tableLayoutPanel5.Controls.Add(this.button_Bat_SelectFolder, 1, 1);
	   this.tableLayoutPanel5.Name = "tableLayoutPanel5";
	   // 
	   // label_Bat_SelectMailFolder
	   // 
	   resources.ApplyResources(this.label_Bat_SelectMailFolder, "label_Bat_SelectMailFolder");
	   this.tableLayoutPanel5.SetColumnSpan(this.label_Bat_SelectMailFolder, 2);
	   this.label_Bat_SelectMailFolder.Name = "label_Bat_SelectMailFolder";
	   // 
	   // text_Bat_Folder
	   // 
	   resources.ApplyResources(this.text_Bat_Folder, "text_Bat_Folder");
	   this.text_Bat_Folder.Name = "text_Bat_Folder";
	   this.text_Bat_Folder.ReadOnly = true;
	   // 
	   // button_Bat_SelectFolder
	   // 
	   resources.ApplyResources(this.button_Bat_SelectFolder, "button_Bat_SelectFolder");
	   this.button_Bat_SelectFolder.Name = "button_Bat_SelectFolder";
	   this.button_Bat_SelectFolder.Click += new System.EventHandler(this.button_BAT_SelectFolder_Click);
	   // 
	   // header_Bat_Header
	   // 
	   resources.ApplyResources(this.header_Bat_Header, "header_Bat_Header");
	   this.header_Bat_Header.CausesValidation = false;
	   this.header_Bat_Header.Name = "header_Bat_Header";
	   // 
	   // wizardWABPage1
	   // 
	   this.wizardWABPage1.Controls.Add(this.table_WinAddress_layout);
	   this.wizardWABPage1.Controls.Add(this.header_WinAddress_Header);
	   resources.ApplyResources(this.wizardWABPage1, "wizardWABPage1");
	   this.wizardWABPage1.IsFinishPage = true;
	   this.wizardWABPage1.Name = "wizardWABPage1";
	   this.wizardWABPage1.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.WizardWABPage1CloseFromBack);
	   this.wizardWABPage1.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.WizardWABPage1CloseFromNext);
	   this.wizardWABPage1.ShowFromNext += new System.EventHandler(this.wizardWABPage1_ShowFromNext);
	   // 
	   // table_WinAddress_layout
	   // 
	   resources.ApplyResources(this.table_WinAddress_layout, "table_WinAddress_layout");
	   this.table_WinAddress_layout.Controls.Add(this.label_WinAddress_SourceFile, 0, 0);
	   this.table_WinAddress_layout.Controls.Add(this.radio_WinAddress_Autodetect, 0, 1);
	   this.table_WinAddress_layout.Controls.Add(this.radio_WinAddress_SpecificFile, 0, 2);
	   this.table_WinAddress_layout.Controls.Add(this.text_WinAddress_file, 1, 2);
	   this.table_WinAddress_layout.Controls.Add(this.button_WinAddress_Browse, 2, 2);
	   this.table_WinAddress_layout.Controls.Add(this.label_WinAddress_DestinationFolder, 0, 4);
	   this.table_WinAddress_layout.Controls.Add(this.text_WinAddress_Folder, 0, 5);
	   this.table_WinAddress_layout.Controls.Add(this.button_WinAddress_Folder, 2, 5);
	   this.table_WinAddress_layout.Name = "table_WinAddress_layout";
	   // 
	   // label_WinAddress_SourceFile
	   // 
	   resources.ApplyResources(this.label_WinAddress_SourceFile, "label_WinAddress_SourceFile");
	   this.table_WinAddress_layout.SetColumnSpan(this.label_WinAddress_SourceFile, 3);
	   this.label_WinAddress_SourceFile.Name = "label_WinAddress_SourceFile";
	   // 
	   // radio_WinAddress_Autodetect
	   // 
	   this.radio_WinAddress_Autodetect.Checked = true;
	   resources.ApplyResources(this.radio_WinAddress_Autodetect, "radio_WinAddress_Autodetect");
	   this.radio_WinAddress_Autodetect.Name = "radio_WinAddress_Autodetect";
	   // 
	   // radio_WinAddress_SpecificFile
	   // 
	   resources.ApplyResources(this.radio_WinAddress_SpecificFile, "radio_WinAddress_SpecificFile");
	   this.radio_WinAddress_SpecificFile.Name = "radio_WinAddress_SpecificFile";
	   this.radio_WinAddress_SpecificFile.CheckedChanged += new System.EventHandler(this.radio_WinAddress_SpecificFile_CheckedChanged);
	   // 
	   // text_WinAddress_file
	   // 
	   resources.ApplyResources(this.text_WinAddress_file, "text_WinAddress_file");
	   this.text_WinAddress_file.Name = "text_WinAddress_file";
	   // 
	   // button_WinAddress_Browse
	   // 
	   resources.ApplyResources(this.button_WinAddress_Browse, "button_WinAddress_Browse");
	   this.button_WinAddress_Browse.Name = "button_WinAddress_Browse";
	   this.button_WinAddress_Browse.Click += new System.EventHandler(this.button_WinAddress_Browse_Click);
	   // 
	   // label_WinAddress_DestinationFolder
	   // 
	   resources.ApplyResources(this.label_WinAddress_DestinationFolder, "label_WinAddress_DestinationFolder");
	   this.table_WinAddress_layout.SetColumnSpan(this.label_WinAddress_DestinationFolder, 3);
	   this.label_WinAddress_DestinationFolder.Name = "label_WinAddress_DestinationFolder";
	   // 
	   // text_WinAddress_Folder
	   // 
	   resources.ApplyResources(this.text_WinAddress_Folder, "text_WinAddress_Folder");
	   this.table_WinAddress_layout.SetColumnSpan(this.text_WinAddress_Folder, 2);
	   this.text_WinAddress_Folder.Name = "text_WinAddress_Folder";
	   this.text_WinAddress_Folder.ReadOnly = true;
	   // 
	   // button_WinAddress_Folder
	   // 
	   resources.ApplyResources(this.button_WinAddress_Folder, "button_WinAddress_Folder");
	   this.button_WinAddress_Folder.Name = "button_WinAddress_Folder";
	   this.button_WinAddress_Folder.Click += new System.EventHandler(this.button_WinAddress_Folder_Click);
	   // 
	   // header_WinAddress_Header
	   // 
	   resources.ApplyResources(this.header_WinAddress_Header, "header_WinAddress_Header");
	   this.header_WinAddress_Header.CausesValidation = false;
	   this.header_WinAddress_Header.Name = "header_WinAddress_Header";
	   // 
	   // wizardOutlookExpressPage1
	   // 
	   this.wizardOutlookExpressPage1.Controls.Add(this.table_Express_SourceFolder);
	   this.wizardOutlookExpressPage1.Controls.Add(this.header_Express_Location);
	   resources.ApplyResources(this.wizardOutlookExpressPage1, "wizardOutlookExpressPage1");
	   this.wizardOutlookExpressPage1.Name = "wizardOutlookExpressPage1";
	   this.wizardOutlookExpressPage1.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardOutlookExpressPage1_CloseFromBack);
	   this.wizardOutlookExpressPage1.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardOutlookExpressPage1_CloseFromNext);
	   this.wizardOutlookExpressPage1.ShowFromNext += new System.EventHandler(this.wizardOutlookExpressPage1_ShowFromNext);
	   // 
	   // table_Express_SourceFolder
	   // 
	   resources.ApplyResources(this.table_Express_SourceFolder, "table_Express_SourceFolder");
	   this.table_Express_SourceFolder.Controls.Add(this.radio_Express_AutoDetect, 0, 0);
	   this.table_Express_SourceFolder.Controls.Add(this.radio_Express_UseFolder, 0, 1);
	   this.table_Express_SourceFolder.Controls.Add(this.text_Express_SourcePath, 1, 1);
	   this.table_Express_SourceFolder.Controls.Add(this.button_Express_ChooseSourceFolder, 2, 1);
	   this.table_Express_SourceFolder.Name = "table_Express_SourceFolder";
	   // 
	   // radio_Express_AutoDetect
	   // 
	   this.radio_Express_AutoDetect.Checked = true;
	   resources.ApplyResources(this.radio_Express_AutoDetect, "radio_Express_AutoDetect");
	   this.radio_Express_AutoDetect.Name = "radio_Express_AutoDetect";
	   // 
	   // radio_Express_UseFolder
	   // 
	   resources.ApplyResources(this.radio_Express_UseFolder, "radio_Express_UseFolder");
	   this.radio_Express_UseFolder.Name = "radio_Express_UseFolder";
	   this.radio_Express_UseFolder.CheckedChanged += new System.EventHandler(this.radio_Express_UseFolder_CheckedChanged);
	   // 
	   // text_Express_SourcePath
	   // 
	   resources.ApplyResources(this.text_Express_SourcePath, "text_Express_SourcePath");
	   this.text_Express_SourcePath.Name = "text_Express_SourcePath";
	   // 
	   // button_Express_ChooseSourceFolder
	   // 
	   resources.ApplyResources(this.button_Express_ChooseSourceFolder, "button_Express_ChooseSourceFolder");
	   this.button_Express_ChooseSourceFolder.Name = "button_Express_ChooseSourceFolder";
	   this.button_Express_ChooseSourceFolder.Click += new System.EventHandler(this.button_Express_ChooseSourceFolder_Click);
	   // 
	   // header_Express_Location
	   // 
	   resources.ApplyResources(this.header_Express_Location, "header_Express_Location");
	   this.header_Express_Location.CausesValidation = false;
	   this.header_Express_Location.Name = "header_Express_Location";
	   // 
	   // wizardSettingsSelectSourcePage
	   // 
	   this.wizardSettingsSelectSourcePage.Controls.Add(this.tableLayout_SettingsImport_SelectFile);
	   this.wizardSettingsSelectSourcePage.Controls.Add(this.header_SettingsImport_SelectFile);
	   resources.ApplyResources(this.wizardSettingsSelectSourcePage, "wizardSettingsSelectSourcePage");
	   this.wizardSettingsSelectSourcePage.IsFinishPage = true;
	   this.wizardSettingsSelectSourcePage.Name = "wizardSettingsSelectSourcePage";
	   this.wizardSettingsSelectSourcePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardSettingsSelectSourcePage_CloseFromBack);
	   this.wizardSettingsSelectSourcePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardSettingsSelectSourcePage_CloseFromNext);
	   this.wizardSettingsSelectSourcePage.ShowFromNext += new System.EventHandler(this.wizardSettingsSelectSourcePage_ShowFromNext);
	   // 
	   // tableLayout_SettingsImport_SelectFile
	   // 
	   resources.ApplyResources(this.tableLayout_SettingsImport_SelectFile, "tableLayout_SettingsImport_SelectFile");
	   this.tableLayout_SettingsImport_SelectFile.Controls.Add(this.label_SettingsImport_SelectFile, 0, 0);
	   this.tableLayout_SettingsImport_SelectFile.Controls.Add(this.text_SettingsImport_SelectFile, 0, 1);
	   this.tableLayout_SettingsImport_SelectFile.Controls.Add(this.button_SettingsImport_SelectFile, 1, 1);
	   this.tableLayout_SettingsImport_SelectFile.Name = "tableLayout_SettingsImport_SelectFile";
	   // 
	   // label_SettingsImport_SelectFile
	   // 
	   resources.ApplyResources(this.label_SettingsImport_SelectFile, "label_SettingsImport_SelectFile");
	   this.label_SettingsImport_SelectFile.Name = "label_SettingsImport_SelectFile";
	   // 
	   // text_SettingsImport_SelectFile
	   // 
	   resources.ApplyResources(this.text_SettingsImport_SelectFile, "text_SettingsImport_SelectFile");
	   this.text_SettingsImport_SelectFile.Name = "text_SettingsImport_SelectFile";
	   this.text_SettingsImport_SelectFile.ReadOnly = true;
	   // 
	   // button_SettingsImport_SelectFile
	   // 
	   resources.ApplyResources(this.button_SettingsImport_SelectFile, "button_SettingsImport_SelectFile");
	   this.button_SettingsImport_SelectFile.Name = "button_SettingsImport_SelectFile";
	   this.button_SettingsImport_SelectFile.Click += new System.EventHandler(this.button_SettingsImport_SelectFile_Click);
	   // 
	   // header_SettingsImport_SelectFile
	   // 
	   resources.ApplyResources(this.header_SettingsImport_SelectFile, "header_SettingsImport_SelectFile");
	   this.header_SettingsImport_SelectFile.CausesValidation = false;
	   this.header_SettingsImport_SelectFile.Name = "header_SettingsImport_SelectFile";
	   // 
	   // wizardVersion6TypesPage
	   // 
	   this.wizardVersion6TypesPage.Controls.Add(this.tableLayoutPanel16);
	   this.wizardVersion6TypesPage.Controls.Add(this.header_Version6Types_Header);
	   resources.ApplyResources(this.wizardVersion6TypesPage, "wizardVersion6TypesPage");
	   this.wizardVersion6TypesPage.Name = "wizardVersion6TypesPage";
	   this.wizardVersion6TypesPage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardVersion6TypesPage_CloseFromBack);
	   this.wizardVersion6TypesPage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardVersion6TypesPage_CloseFromNext);
	   this.wizardVersion6TypesPage.ShowFromNext += new System.EventHandler(this.WizardVersion6TypesPage_ShowFromNext);
	   // 
	   // tableLayoutPanel16
	   // 
	   resources.ApplyResources(this.tableLayoutPanel16, "tableLayoutPanel16");
	   this.tableLayoutPanel16.Controls.Add(this.label_settings_SelectExportContent, 0, 0);
	   this.tableLayoutPanel16.Controls.Add(this.check_Version6Types_Settings, 0, 1);
	   this.tableLayoutPanel16.Controls.Add(this.check_Version6Types_Rules, 0, 2);
	   this.tableLayoutPanel16.Controls.Add(this.check_Version6Types_SearchFolders, 0, 3);
	   this.tableLayoutPanel16.Controls.Add(this.check_Version6Types_SignaturesAndTemplates, 0, 5);
	   this.tableLayoutPanel16.Controls.Add(this.label_Version6Types_DestinationFile, 0, 6);
	   this.tableLayoutPanel16.Controls.Add(this.text_Version6Types_SourceFolder, 0, 7);
	   this.tableLayoutPanel16.Controls.Add(this.button_Version6Types_BrowseFolder, 1, 7);
	   this.tableLayoutPanel16.Name = "tableLayoutPanel16";
	   // 
	   // label_settings_SelectExportContent
	   // 
	   resources.ApplyResources(this.label_settings_SelectExportContent, "label_settings_SelectExportContent");
	   this.label_settings_SelectExportContent.Name = "label_settings_SelectExportContent";
	   // 
	   // check_Version6Types_Settings
	   // 
	   this.check_Version6Types_Settings.Checked = true;
	   this.check_Version6Types_Settings.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.check_Version6Types_Settings, "check_Version6Types_Settings");
	   this.check_Version6Types_Settings.Name = "check_Version6Types_Settings";
	   // 
	   // check_Version6Types_Rules
	   // 
	   this.check_Version6Types_Rules.Checked = true;
	   this.check_Version6Types_Rules.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.check_Version6Types_Rules, "check_Version6Types_Rules");
	   this.check_Version6Types_Rules.Name = "check_Version6Types_Rules";
	   // 
	   // check_Version6Types_SearchFolders
	   // 
	   this.check_Version6Types_SearchFolders.Checked = true;
	   this.check_Version6Types_SearchFolders.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.check_Version6Types_SearchFolders, "check_Version6Types_SearchFolders");
	   this.check_Version6Types_SearchFolders.Name = "check_Version6Types_SearchFolders";
	   // 
	   // check_Version6Types_SignaturesAndTemplates
	   // 
	   this.check_Version6Types_SignaturesAndTemplates.Checked = true;
	   this.check_Version6Types_SignaturesAndTemplates.CheckState = System.Windows.Forms.CheckState.Checked;
	   resources.ApplyResources(this.check_Version6Types_SignaturesAndTemplates, "check_Version6Types_SignaturesAndTemplates");
	   this.check_Version6Types_SignaturesAndTemplates.Name = "check_Version6Types_SignaturesAndTemplates";
	   // 
	   // label_Version6Types_DestinationFile
	   // 
	   resources.ApplyResources(this.label_Version6Types_DestinationFile, "label_Version6Types_DestinationFile");
	   this.label_Version6Types_DestinationFile.Name = "label_Version6Types_DestinationFile";
	   // 
	   // text_Version6Types_SourceFolder
	   // 
	   resources.ApplyResources(this.text_Version6Types_SourceFolder, "text_Version6Types_SourceFolder");
	   this.text_Version6Types_SourceFolder.Name = "text_Version6Types_SourceFolder";
	   this.text_Version6Types_SourceFolder.ReadOnly = true;
	   // 
	   // button_Version6Types_BrowseFolder
	   // 
	   resources.ApplyResources(this.button_Version6Types_BrowseFolder, "button_Version6Types_BrowseFolder");
	   this.button_Version6Types_BrowseFolder.Name = "button_Version6Types_BrowseFolder";
	   this.button_Version6Types_BrowseFolder.Click += new System.EventHandler(this.button_Version6Types_BrowseFolder_Click);
	   // 
	   // header_Version6Types_Header
	   // 
	   resources.ApplyResources(this.header_Version6Types_Header, "header_Version6Types_Header");
	   this.header_Version6Types_Header.CausesValidation = false;
	   this.header_Version6Types_Header.Name = "header_Version6Types_Header";
	   // 
	   // wizardRwzImportSelectSourcePage
	   // 
	   this.wizardRwzImportSelectSourcePage.Controls.Add(this.tableLayoutPanelEx3);
	   this.wizardRwzImportSelectSourcePage.Controls.Add(this.header_RwzImportSelectSource);
	   resources.ApplyResources(this.wizardRwzImportSelectSourcePage, "wizardRwzImportSelectSourcePage");
	   this.wizardRwzImportSelectSourcePage.IsFinishPage = true;
	   this.wizardRwzImportSelectSourcePage.Name = "wizardRwzImportSelectSourcePage";
	   this.wizardRwzImportSelectSourcePage.CloseFromBack += new MailClient.UI.Wizard.PageEventHandler(this.wizardRwzImportSelectSourcePage_CloseFromBack);
	   this.wizardRwzImportSelectSourcePage.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardRwzImportSelectSourcePage_CloseFromNext);
	   this.wizardRwzImportSelectSourcePage.ShowFromNext += new System.EventHandler(this.wizardRwzImportSelectSourcePage_ShowFromNext);
	   // 
	   // tableLayoutPanelEx3
	   // 
	   resources.ApplyResources(this.tableLayoutPanelEx3, "tableLayoutPanelEx3");
	   this.tableLayoutPanelEx3.Controls.Add(this.label_RwzImportSelectSource_CustomFileSource, 0, 0);
	   this.tableLayoutPanelEx3.Controls.Add(this.text_RwzImportSelectSource_PstFileLocation, 0, 1);
	   this.tableLayoutPanelEx3.Controls.Add(this.button_RwzImportSelectSource_SelectPstFile, 1, 1);
	   this.tableLayoutPanelEx3.Name = "tableLayoutPanelEx3";
	   // 
	   // label_RwzImportSelectSource_CustomFileSource
	   // 
	   resources.ApplyResources(this.label_RwzImportSelectSource_CustomFileSource, "label_RwzImportSelectSource_CustomFileSource");
	   this.label_RwzImportSelectSource_CustomFileSource.Name = "label_RwzImportSelectSource_CustomFileSource";
	   // 
	   // text_RwzImportSelectSource_PstFileLocation
	   // 
	   resources.ApplyResources(this.text_RwzImportSelectSource_PstFileLocation, "text_RwzImportSelectSource_PstFileLocation");
	   this.text_RwzImportSelectSource_PstFileLocation.Name = "text_RwzImportSelectSource_PstFileLocation";
	   this.text_RwzImportSelectSource_PstFileLocation.ReadOnly = true;
	   // 
	   // button_RwzImportSelectSource_SelectPstFile
	   // 
	   resources.ApplyResources(this.button_RwzImportSelectSource_SelectPstFile, "button_RwzImportSelectSource_SelectPstFile");
	   this.button_RwzImportSelectSource_SelectPstFile.Name = "button_RwzImportSelectSource_SelectPstFile";
	   this.button_RwzImportSelectSource_SelectPstFile.Click += new System.EventHandler(this.btnSelectRwzFile_Click);
	   // 
	   // header_RwzImportSelectSource
	   // 
	   resources.ApplyResources(this.header_RwzImportSelectSource, "header_RwzImportSelectSource");
	   this.header_RwzImportSelectSource.CausesValidation = false;
	   this.header_RwzImportSelectSource.Name = "header_RwzImportSelectSource";
	   // 
	   // $this
	   // 
	   resources.ApplyResources(this, "$this");
	   this.Controls.Add(this.wizard1);
	   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	   this.KeyPreview = true;
	   this.MaximizeBox = false;
	   this.MinimizeBox = false;
	   this.Name = "wizardImport";
	   this.ShowIcon = false;
	   this.ShowInTaskbar = false;
	   this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
	   this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardImport_FormClosed);
	   this.contextCsvFieldType.ResumeLayout(false);
	   this.wizard1.ResumeLayout(false);
	   this.wizard1.PerformLayout();
	   this.wizardImportInitial.ResumeLayout(false);
	   this.tableLayoutPanel3.ResumeLayout(false);
	   this.tableLayoutPanel3.PerformLayout();
	   this.wizardVersion6AccountsPage.ResumeLayout(false);
	   this.wizardVersion6AccountsPage.PerformLayout();
	   this.tableLayoutPanel17.ResumeLayout(false);
	   this.wizardOlmImportSelectSourcePage.ResumeLayout(false);
	   this.wizardOlmImportSelectSourcePage.PerformLayout();
	   this.tableLayoutPanelEx2.ResumeLayout(false);
	   this.tableLayoutPanelEx2.PerformLayout();
	   this.wizardPstImportSelectSourcePage.ResumeLayout(false);
	   this.wizardPstImportSelectSourcePage.PerformLayout();
	   this.wizardEmdfImportSelectSourcePage.ResumeLayout(false);
	   this.wizardEmlImportPage.PerformLayout();
	   this.tableLayoutPanel1.ResumeLayout(false);
	   this.tableLayoutPanel1.PerformLayout();
	   this.tableLayoutPanelEmdf.ResumeLayout(false);
	   this.tableLayoutPanelEmdf.PerformLayout();
	   this.wizardAccountBetterConfiguration.ResumeLayout(false);
	   this.wizardAccountBetterConfiguration.PerformLayout();
	   this.tableLayout_BetterConfiguration.ResumeLayout(false);
	   this.tableLayout_BetterConfiguration.PerformLayout();
	   this.group_BetterConfiguration_PopImap.ResumeLayout(false);
	   this.group_BetterConfiguration_PopImap.PerformLayout();
	   this.tableLayoutPanel8.ResumeLayout(false);
	   this.tableLayoutPanel8.PerformLayout();
	   this.wizardMboxImportPage.ResumeLayout(false);
	   this.wizardMboxImportPage.PerformLayout();
	   this.tableLayoutPanel7.ResumeLayout(false);
	   this.tableLayoutPanel7.PerformLayout();
	   this.wizardSelectFolderPage.ResumeLayout(false);
	   this.wizardSelectFolderPage.PerformLayout();
	   this.tableLayoutPanel14.ResumeLayout(false);
	   this.tableLayoutPanel14.PerformLayout();
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.ResumeLayout(false);
	   this.tableLayout_WindowsMailSelectFolder_SpecificFolder.PerformLayout();
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.ResumeLayout(false);
	   this.tableLayout_WindowsMailSelectFolder_NewDataFile.PerformLayout();
	   this.wizardImportPage.ResumeLayout(false);
	   this.wizardImportPage.PerformLayout();
	   this.panel2.ResumeLayout(false);
	   this.wizardMigrationPage.ResumeLayout(false);
	   this.wizardMigrationPage.PerformLayout();
	   this.tableLayout_Migration.ResumeLayout(false);
	   this.tableLayout_Migration.PerformLayout();
	   this.wizardImportOrMigrationPage.ResumeLayout(false);
	   this.wizardImportOrMigrationPage.PerformLayout();
	   this.tableLayoutPanel12.ResumeLayout(false);
	   this.tableLayoutPanel12.PerformLayout();
	   ((System.ComponentModel.ISupportInitialize)(this.image_FullDiskAccessStatus)).EndInit();
	   this.wizardEmlImportPage.ResumeLayout(false);
	   this.wizardEmlImportPage.PerformLayout();
	   this.tableLayoutPanel4.ResumeLayout(false);
	   this.tableLayoutPanel4.PerformLayout();
	   this.wizardCsvImportPage2.ResumeLayout(false);
	   this.wizardCsvImportPage2.PerformLayout();
	   this.tableLayoutPanel9.ResumeLayout(false);
	   this.tableLayoutPanel9.PerformLayout();
	   this.wizardCsvImportPage1.ResumeLayout(false);
	   this.wizardCsvImportPage1.PerformLayout();
	   this.table_Csv_Main.ResumeLayout(false);
	   this.table_Csv_Main.PerformLayout();
	   this.wizardICSNotePage.ResumeLayout(false);
	   this.wizardICSNotePage.PerformLayout();
	   this.tableLayoutPanelEx1.ResumeLayout(false);
	   this.tableLayoutPanelEx1.PerformLayout();
	   this.wizardVCFImportPage.ResumeLayout(false);
	   this.wizardVCFImportPage.PerformLayout();
	   this.table_VCF_Main.ResumeLayout(false);
	   this.table_VCF_Main.PerformLayout();
	   this.wizardICSImportPage.ResumeLayout(false);
	   this.wizardICSImportPage.PerformLayout();
	   this.tableLayoutPanel13.ResumeLayout(false);
	   this.tableLayoutPanel13.PerformLayout();
	   this.wizardTheBatImportPage.ResumeLayout(false);
	   this.wizardTheBatImportPage.PerformLayout();
	   this.tableLayoutPanel5.ResumeLayout(false);
	   this.tableLayoutPanel5.PerformLayout();
	   this.wizardWABPage1.ResumeLayout(false);
	   this.wizardWABPage1.PerformLayout();
	   this.table_WinAddress_layout.ResumeLayout(false);
	   this.table_WinAddress_layout.PerformLayout();
	   this.wizardOutlookExpressPage1.ResumeLayout(false);
	   this.wizardOutlookExpressPage1.PerformLayout();
	   this.table_Express_SourceFolder.ResumeLayout(false);
	   this.table_Express_SourceFolder.PerformLayout();
	   this.wizardSettingsSelectSourcePage.ResumeLayout(false);
	   this.wizardSettingsSelectSourcePage.PerformLayout();
	   this.tableLayout_SettingsImport_SelectFile.ResumeLayout(false);
	   this.tableLayout_SettingsImport_SelectFile.PerformLayout();
	   this.wizardVersion6TypesPage.ResumeLayout(false);
	   this.wizardVersion6TypesPage.PerformLayout();
	   this.tableLayoutPanel16.ResumeLayout(false);
	   this.tableLayoutPanel16.PerformLayout();
	   this.wizardRwzImportSelectSourcePage.ResumeLayout(false);
	   this.wizardRwzImportSelectSourcePage.PerformLayout();
	   this.tableLayoutPanelEx3.ResumeLayout(false);
	   this.tableLayoutPanelEx3.PerformLayout();
	   ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
	   this.ResumeLayout(false);
	   this.PerformLayout();
   }

  
}

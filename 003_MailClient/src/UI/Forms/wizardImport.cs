/*
 * Implements a borderless wizard form where the user picks an import action from a grouped list
 * and then moves through the pages for that source. The constructor builds the designer controls
 * and puts the brand name into two header titles. It then prepares the tree-view images, fills the
 * action list and defines the columns of the actions, account-services and version-6 accounts
 * grids. The ImportType constructor runs all of that first, then preselects the matching action
 * and jumps straight to the page PrepareNewPage returns. Theme, DPI and font changes rebuild only
 * the visuals that depend on them.
 */
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Themes;
using MailClient.Import;
using MailClient.Resources;
using MailClient.Settings;
using MailClient.UI.Wizard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Forms {
	public partial class wizardImport : BorderlessBaseForm {

		#region Private fields
		/// <summary>
		/// Import state shared by the wizard pages; the reference-typed fields have no initializer
		/// here, so they hold null until some page logic assigns them.
		/// </summary>
		private MailClient.Import.AccountImporter accountImporter;
		private IList<UIImportAccount> uiImportAccounts;
		private ImporterJob importerJob;
		private IImporterWithFolders folderImporter;
		private bool hasRules;
		private OutlookImporter outlookImporter;
		/// <summary>
		/// The four destination folders are nullable and start as null, so code reading them has to
		/// handle the case where the user has not picked a folder yet.
		/// </summary>
		private MailClient.Storage.Application.Folder? selectedMailFolder;
		private MailClient.Storage.Application.Folder? selectedEventFolder;
		private MailClient.Storage.Application.Folder? selectedContactFolder;
		private MailClient.Storage.Application.Folder? selectedNoteFolder;
		private string? importPath;
		private string? newDataFilePath;
		/// <summary>
		/// Nullable parsed CSV file, null until one is loaded for the CSV pages.
		/// </summary>
		private CsvFile? importedCsvFile;
		private int dataGridColumnContextMenuIndex;

		private bool settingCheckedItem;
		private bool changingCheckStates;
		/// <summary>
		/// Nullable bool, so besides true and false it can hold a third state (null), which is also
		/// its initial value.
		/// </summary>
		private bool? importSettings;
		/// <summary>
		/// Data source for the actions grid; every item exposes Label and Group for binding and
		/// Type for matching in the ImportType constructor. It has no initializer, so it is null
		/// until it is filled.
		/// </summary>
		private BindableList<ImportAction> listActions;
		/// <summary>
		/// Readonly and created empty, so this list is never null and the same instance is kept for
		/// the form's lifetime; only its contents change.
		/// </summary>
		private readonly List<BetterConfigurationImportAccount> importAccountBetterConfigurations = new List<BetterConfigurationImportAccount>();
		/// <summary>
		/// Nullable; starts as null.
		/// </summary>
		private BetterConfigurationImportAccount? displayedBetterConfigurationForAccount;
		private bool accountServices_selectionChanged;
		/// <summary>
		/// Nullable WinForms timer, null until one is created.
		/// </summary>
		private System.Windows.Forms.Timer? fullDiskAccessTimer;
		private bool importPstFileBelongedToOutlook;
		/// <summary>
		/// Nullable list of accounts for the version-6 pages, null until assigned.
		/// </summary>
		private BindableList<UIAccount>? version6AccountsList;
		#endregion

		/// <summary>
		/// Designer-managed component container; the fields from here on are the controls that
		/// InitializeComponent creates.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WizardPage wizardWABPage1;
		private LabelEx label_1_ChooseAction;
		private WizardPage wizardImportInitial;
		/// <summary>
		/// Hosts every WizardPage; ActivatePage switches the page shown, and Page reports the
		/// current one.
		/// </summary>
		private MailClient.UI.Wizard.Wizard wizard1;
		private WizardPage wizardEmlImportPage;
		private ControlButton button_EML_Browse;
		private ControlTextBox text_EML_Path;
		private ControlButton button_EML_SelectFolder;
		private ControlTextBox text_EML_Folder;
		private LabelEx label_EML_SelectMailFolder;
		private ControlCheckBox check_EML_Subfolders;
		private WizardPage wizardTheBatImportPage;
		private ControlButton button_Bat_SelectFolder;
		private ControlTextBox text_Bat_Folder;
		private LabelEx label_Bat_SelectMailFolder;
		private WizardPage wizardICSImportPage;
		private LabelEx label_ICS_SelectCalendarFolder;
		private ControlButton button_ICS_SelectFile;
		private ControlTextBox text_ICS_ImportFile;
		private LabelEx label_ICS_SelectFile;
		private WizardPage wizardVCFImportPage;
		private ControlCheckBox checkBox_VCF_IncludeSubfolders;
		private ControlButton button_VCF_SelectFolder;
		private ControlTextBox textBox_VCF_SelectFolder;
		private LabelEx label_VCF_SelectSourceFolder;
		private Header header_WinAddress_Header;
		private Header header_EML_Header;
		private LabelEx label_EML_SelectFolder;
		private TableLayoutPanelEx tableLayoutPanel4;
		private TableLayoutPanelEx tableLayoutPanel5;
		private Header header_Bat_Header;
		private Header header_ICS_Header;
		private Header header_VCF_Header;
		private TableLayoutPanelEx table_VCF_Main;
		private WizardPage wizardOutlookExpressPage1;
		private Header header_Express_Location;
		private ControlRadioButton radio_Express_AutoDetect;
		private ControlRadioButton radio_Express_UseFolder;
		private TableLayoutPanelEx table_Express_SourceFolder;
		private ControlTextBox text_Express_SourcePath;
		private ControlButton button_Express_ChooseSourceFolder;
		private WizardPage wizardImportOrMigrationPage;
		private Header header_ImportOrMigrationPage;
		private TableLayoutPanelEx table_WinAddress_layout;
		private ControlRadioButton radio_WinAddress_Autodetect;
		private ControlTextBox text_WinAddress_file;
		private ControlRadioButton radio_WinAddress_SpecificFile;
		private ControlButton button_WinAddress_Browse;
		private LabelEx label_WinAddress_SourceFile;
		private LabelEx label_WinAddress_DestinationFolder;
		private ControlButton button_WinAddress_Folder;
		private ControlTextBox text_WinAddress_Folder;
		private LabelEx label_VCF_TargetFolder;
		private ControlButton button_VCF_TargetFolder;
		private ControlTextBox text_VCF_TargetFolder;
		private ControlCheckBox checkBox_VCF_PreserveDirectoryStructure;
		private WizardPage wizardCsvImportPage1;
		private TableLayoutPanelEx table_Csv_Main;
		private LabelEx label_Csv_SelectSourceFile;
		private ControlTextBox textBox_Csv_SelectFile;
		private ControlButton button_Csv_SelectFile;
		private ControlTextBox textBox_Csv_TargetFolder;
		private LabelEx label_Csv_TargetFolder;
		private ControlButton button_Csv_TargetFolder;
		private Header header_CSV_Header1;
		private ControlCheckBox check_Csv_SemicolonDelimiter;
		private WizardPage wizardCsvImportPage2;
		private ControlDataGrid dataGrid_Csv_ImportContacts;
		private ControlCheckBox check_Csv_AutoDetectDelimiter;
		private ControlCheckBox check_Csv_ResolveFirstLine;
		private ContextMenuStripEx contextCsvFieldType;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_FirstName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_LastName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Gender;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_FullName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Unknown;
		private ToolStripSeparator menuItem_ContextCSVFieldType_Separator1;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Email;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Phone;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Address;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_FileAs;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Company;
		private ToolStripMenuItemEx menuItem_Phone_Mobile;
		private ToolStripMenuItemEx menuItem_Phone_Home;
		private ToolStripMenuItemEx menuItem_Phone_Work;
		private ToolStripMenuItemEx menuItem_Address_Home;
		private ToolStripMenuItemEx menuItem_Address_Work;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Birthday;
		private ControlCheckBox check_Csv_HideEmptyColumns;
		private Header header_CSV_Header2;
		private ControlDataGrid controlDataGridActions;
		private WizardPage wizardMboxImportPage;
		private Header header_Mbox_Header;
		private TableLayoutPanelEx tableLayoutPanel7;
		private LabelEx label_Mbox_SelectFile;
		private ControlTextBox text_Mbox_Path;
		private ControlTextBox text_Mbox_Folder;
		private ControlButton button_Mbox_SelectFolder;
		private LabelEx label_Mbox_SelectMailFolder;
		private ControlButton button_Mbox_Browse;
		private LabelEx label_WindowsMailImportOrMigration_ImportAccounts;
		private ControlRadioButton radio_ImportOrMigration_Migration;
		private WizardPage wizardMigrationPage;
		private WizardPage wizardImportPage;
		private Header header_ImportPage;
		private ControlTreeView treeView_Folders;
		private Header header_MigrationPage;
		private ControlDataGrid controlDataGrid_Migration_Accounts;
		private WizardPage wizardSelectFolderPage;
		private LabelEx label_WindowsMailSelectFolder_DestinationFolder;
		private ComboBoxWithDataGrid combo_WindowsMailSelectFolder_Account;
		private LabelEx label_WindowsMailSelectFolder_Account;
		private TableLayoutPanelEx tableLayout_WindowsMailSelectFolder_SpecificFolder;
		private ControlRadioButton radio_WindowsMailSelectFolder_DefaultFolders;
		private ControlRadioButton radio_WindowsMailSelectFolder_SpecificFolder;
		private Header header_WindowsMail_SelectFolder;
		private WizardPage wizardPstImportSelectSourcePage;
		private ControlButton button_PstImportSelectSource_SelectPstFile;
		private ControlTextBox text_PstImportSelectSource_PstFileLocation;
		private Header header_PstImportSelectSource;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_MiddleName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Suffix;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Prefix;
		private ToolStripMenuItemEx menuItem_Address_Home_Street;
		private ToolStripMenuItemEx menuItem_Address_Home_City;
		private ToolStripMenuItemEx menuItem_Address_Home_Zip;
		private ToolStripMenuItemEx menuItem_Address_Home_State;
		private ToolStripMenuItemEx menuItem_Address_Home_Country;
		private ToolStripMenuItemEx menuItem_Address_Work_Street;
		private ToolStripMenuItemEx menuItem_Address_Work_City;
		private ToolStripMenuItemEx menuItem_Address_Work_Zip;
		private ToolStripMenuItemEx menuItem_Address_Work_State;
		private ToolStripMenuItemEx menuItem_Address_Work_Country;
		private WizardPage wizardAccountBetterConfiguration;
		private ControlDataGrid dataGrid_BetterConfiguration_Services;
		private Header header_Services;
		private LabelEx label_BetterConfiguration_Services;
		private TableLayoutPanelEx tableLayout_BetterConfiguration;
		private GroupBoxEx group_BetterConfiguration_PopImap;
		private LabelEx label_BetterConfiguration_AccountType;
		private TableLayoutPanelEx tableLayoutPanel8;
		private ControlRadioButton radio_BetterConfiguration_Imap;
		private ControlRadioButton radio_BetterConfiguration_Pop3;
		private TableLayoutPanelEx tableLayoutPanel9;
		private LabelEx label_Csv_Encoding;
		private ComboBoxWithDataGrid combo_Csv_Encoding;
		private TableLayoutPanelEx tableLayoutPanel12;
		private LabelEx label_WindowsMailImportOrMigration_ImportFolders;
		private LabelEx label_FullDiskAccessTitle;
		private LabelEx label_FullDiskAccessDescription;
		private LabelEx label_FullDiskAccessStatus;
		private PictureBox image_FullDiskAccessStatus;
		private ControlButton button_FullDiskAccessOpen;
		private ControlRadioButton radio_ImportOrMigration_Import;
		private ControlTextBox textBox_ICS_SelectCalendarFolder;
		private ControlButton button_ICS_SelectCalendarFolder;
		private TableLayoutPanelEx tableLayoutPanel13;
		private WizardPage wizardSettingsSelectSourcePage;
		private Header header_SettingsImport_SelectFile;
		private TableLayoutPanelEx tableLayout_SettingsImport_SelectFile;
		private LabelEx label_SettingsImport_SelectFile;
		private ControlButton button_SettingsImport_SelectFile;
		private ControlTextBox text_SettingsImport_SelectFile;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Fax;
		private ToolStripMenuItemEx menuItem_Fax_Home;
		private ToolStripMenuItemEx menuItem_Fax_Work;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Nickname;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_IM;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_FreeBusyURL;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_WebPage;
		private TableLayoutPanelEx tableLayoutPanel1;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_JobTitle;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Category;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Notes;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_EmailDisplayAs;
		private TableLayoutPanelEx tableLayoutPanel3;
		private System.Windows.Forms.Panel panel2;
		private TableLayoutPanelEx tableLayoutPanel14;
		private WizardPage wizardVersion6TypesPage;
		private WizardPage wizardVersion6AccountsPage;
		private Header header_Version6Types_Header;
		private TableLayoutPanelEx tableLayoutPanel16;
		private LabelEx label_settings_SelectExportContent;
		private ControlCheckBox check_Version6Types_Rules;
		private ControlCheckBox check_Version6Types_SearchFolders;
		private ControlCheckBox check_Version6Types_SignaturesAndTemplates;
		private ControlCheckBox check_Version6Types_Settings;
		private ControlTextBox text_Version6Types_SourceFolder;
		private ControlButton button_Version6Types_BrowseFolder;
		private LabelEx label_Version6Types_DestinationFile;
		private TableLayoutPanelEx tableLayoutPanel17;
		private ControlDataGrid controlDataGrid_Version6Accounts_Accounts;
		private Header header_Version6Accounts_Header;
		private LabelEx label_PstImportSelectSource_CustomFileSource;
		private ControlCheckBox check_ImportSettings;
		private TableLayoutPanelEx tableLayout_Migration;
		private ControlTextBox text_WindowsMailSelectFolder_SpecificFolder;
		private ControlButton button_WindowsMailSelectFolder_SelectFolder;
		private WizardPage wizardICSNotePage;
		private TableLayoutPanelEx tableLayoutPanelEx1;
		private ControlButton button_vNote_SelectNoteFolder;
		private ControlTextBox textBox_vNote_SelectNoteFolder;
		private ControlTextBox text_vNote_ImportFile;
		private LabelEx label_vNote_SelectNoteFolder;
		private ControlButton button_vNote_SelectFile;
		private LabelEx label2;
		private Header header_vNote_HEADER;
		private WizardPage wizardOlmImportSelectSourcePage;
		private TableLayoutPanelEx tableLayoutPanelEx2;
		private LabelEx label_OlmImportSelectSource_CustomFileSource;
		private ControlTextBox text_OlmImportSelectSource_OlmFileLocation;
		private ControlButton button_OlmImportSelectSource_SelectFile;
		private Header header_OlmImportSelectSource;
		private WizardPage wizardRwzImportSelectSourcePage;
		private TableLayoutPanelEx tableLayoutPanelEx3;
		private LabelEx label_RwzImportSelectSource_CustomFileSource;
		private ControlTextBox text_RwzImportSelectSource_PstFileLocation;
		private ControlButton button_RwzImportSelectSource_SelectPstFile;
		private Header header_RwzImportSelectSource;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Salutation;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Spouse;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Children;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Anniversary;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Hobbies;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Languages;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Department;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Office;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_Profession;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_ManagersName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_ManagersPhone;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_AssistantsName;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_AssistantsPhone;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_ReferredBy;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_BankAccount;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_CalendarURI;
		private ToolStripMenuItemEx menuItem_ContextCSVFieldType_CalendarRequestURI;
		private ControlCheckBox controlCheckBoxImportRules;
		private ControlCheckBox controlCheckBoxImportAccountRules;
		private ControlRadioButton radio_WindowsMailSelectFolder_NewDataFile;
		private LabelEx label_WindowsMailSelectFolder_NewDataFile;
		private TableLayoutPanelEx tableLayout_WindowsMailSelectFolder_NewDataFile;
		private ControlTextBox text_WindowsMailSelectFolder_NewDataFile;
		private ControlButton button_WindowsMailSelectFolder_NewDataFile;
		private WizardPage wizardEmdfImportSelectSourcePage;
		private Header header_EmdfImportSelectSource;
		private TableLayoutPanelEx tableLayoutPanelEmdf;
		private LabelEx label_EmdfImportSelectSource_CustomFileSource;
		private ControlTextBox text_EmdfImportSelectSource_EmdfFileLocation;
		private ControlButton button_EmdfImportSelectSource_SelectEmdfFile;
		#region Constructor

		/// <summary>
		/// Builds the full form, and both constructors depend on it: the ImportType overload chains
		/// here before it touches listActions or the grid.
		/// </summary>
		public wizardImport() {
			// Must run first; every line after it reads or changes designer controls that this
			// call creates.
			InitializeComponent();

			// The title set in the designer serves as a composite format string, and
			// BrandingUtils.BrandName is passed as argument {0}. Doing this only once, in the
			// constructor, matters because after formatting the placeholder is gone and a second
			// call would have nothing to replace.
			header_Version6Types_Header.Title = string.Format(header_Version6Types_Header.Title, BrandingUtils.BrandName);
			header_Version6Accounts_Header.Title = string.Format(header_Version6Accounts_Header.Title, BrandingUtils.BrandName);

			// Creates the tree-view images for the current theme and DPI; setTheme and
			// OnDpiChanged call it again later.
			defineTreeViewImages();
			// Fills listActions. It must come before defineActionsDatagridColumns, which passes
			// that field to SetDataSource and would otherwise bind a null list.
			fillActionsDatagrid();

			defineActionsDatagridColumns();
			// Sets up columns for the account-services grid and the version-6 accounts grid; the
			// migration grid's columns are set up in setTheme instead.
			defineAccountServicesColumns();
			defineVersion6AccountsDatagridColumns();

			// Derives a bold font with the same family, size and unit as the form font, through
			// FontCache; OnFontChanged repeats this so the title keeps up with later font changes.
			label_FullDiskAccessTitle.Font = FontCache.CreateFont(Font.FontFamily, Font.Size, FontStyle.Bold, Font.Unit);
		}

		/// <summary>
		/// Opens the wizard on the page for a given import type, as though the user had already
		/// chosen that action on the first page.
		/// </summary>
		public wizardImport(ImportType pageType) : this() {
			// Focuses the first action whose Type equals pageType; if none matches, FocusedItem
			// becomes null and Wizard1Load later falls back to the first row.
			controlDataGridActions.FocusedItem = listActions.Where(ex => ex.Type == pageType).FirstOrDefault();
			// Enumerable.Repeat(item, 1) wraps the focused action in a one-element sequence, and
			// after FilterNulls it becomes the selection list, so the selection holds at most that
			// one action and matches the focus.
			controlDataGridActions.SelectedItems = Enumerable.Repeat(controlDataGridActions.FocusedItem, 1).FilterNulls().ToList();
			{
				// PrepareNewPage can return null; in that case no page is activated and the wizard
				// stays on whatever page it started with.
				WizardPage? destinationPage = PrepareNewPage(pageType);
				if (destinationPage != null)
					wizard1.ActivatePage(destinationPage, true);
			}
		}

		/// <summary>
		/// The base call runs first so that Font already holds the new value when the bold title
		/// font is rebuilt from it.
		/// </summary>
		protected override void OnFontChanged(EventArgs e) {
			base.OnFontChanged(e);

			label_FullDiskAccessTitle.Font = FontCache.CreateFont(Font.FontFamily, Font.Size, FontStyle.Bold, Font.Unit);
		}

		/// <summary>
		/// Load handler for the wizard: it makes sure some action is focused and, when the first
		/// page is visible, gives that grid keyboard focus.
		/// </summary>
		private void Wizard1Load(object? sender, EventArgs e) {
			// True after the default constructor (or when no action matched the requested type)
			// and the user has not focused anything; SelectFirst then picks the first row so the
			// wizard never starts with no action chosen.
			if (controlDataGridActions.FocusedItem == null) {
				controlDataGridActions.SelectFirst();
			}
			// Only on the initial page; when the ImportType constructor has already moved to
			// another page, focus is not pulled back to the hidden actions grid.
			if (wizard1.Page == wizardImportInitial) {
				controlDataGridActions.Select();
			}
		}

		/// <summary>
		/// After the base class applies the theme, the migration grid's columns and the tree-view
		/// images are rebuilt, so they reflect the new theme.
		/// </summary>
		protected override void setTheme(IColorTheme theme) {
			base.setTheme(theme);

			defineMigrationDataGridColumns();
			defineTreeViewImages();
		}

		/// <summary>
		/// The base call runs first, and then the tree-view images are created again so they are
		/// redrawn for the new DPI.
		/// </summary>
		protected override void OnDpiChanged(DpiChangedEventArgs e) {
			base.OnDpiChanged(e);

			defineTreeViewImages();
		}

		#endregion

		#region Helper functions

		/// <summary>
		/// Sets up the actions grid as one grouped column bound to listActions, and must run after
		/// fillActionsDatagrid. BeginUpdate and EndUpdate wrap all the changes, so the grid applies
		/// columns, data source and grouping together instead of redrawing after each step.
		/// </summary>
		private void defineActionsDatagridColumns() {
			controlDataGridActions.BeginUpdate();
			// A single column with key "action", header text from the Privilege resource string
			// and width 100; each row shows the action's Label property.
			DataGridColumn actionsColumn = new DataGridColumn("action", MailClient.Resources.UI.Forms.Privilege, 100);
			actionsColumn.Binding = "Label";
			controlDataGridActions.Columns.Add(actionsColumn);
			// Binds the already filled listActions; the column above has to be in place first so
			// that its Label binding applies to the rows.
			controlDataGridActions.SetDataSource(listActions);
			// Rows are grouped by each action's Group value, and the grid builds the group headers
			// by itself.
			controlDataGridActions.GroupBinding = "Group";
			controlDataGridActions.HandleGroupsAutomatically = true;
			controlDataGridActions.UseGroups = true;
			// Group headers cannot be selected, so focus and selection, and with them the chosen
			// import action, always fall on a real ImportAction row.
			controlDataGridActions.AllowGroupHeaderSelection = false;
			controlDataGridActions.EndUpdate();
		}
		#endregion
	}
}

/*
 * Handles the folder-selection stages of the import wizard, the migration account grid and the
 * first CSV page. The source page's importer (folderImporter) or the list of per-account importers
 * (accountImporter with uiImportAccounts) supplies a folder hierarchy. refreshFolders loads it
 * into a checkable tree whose node Tags are the IImportFolder objects, so ticking a node writes
 * straight into the importer's Import flags. When the folder page closes forward, the chosen
 * target (a specific folder, an account's default folders, or a newly mounted data file) is
 * wrapped with the importer in an ImporterJob. The handlers share form-level state: hasRules,
 * selectedMailFolder, newDataFilePath, importerJob and importedCsvFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Import;
using MailClient.Import.DataFile;
using static MailClient.Import.Dbx;
using MailClient.Resources;
using MailClient.Storage.Application;
using MailClient.UI.Wizard;
using MailClient.Utils;
using PArgs = MailClient.UI.Wizard.PageEventArgs;
using MessageBox = MailClient.Common.UI.MessageBox;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;

using sd = System.Drawing;

namespace MailClient.UI.Forms
{
	using Forms = global::MailClient.Resources.UI.Forms;

	/// <summary>
	/// Wizard for importing mail data.
	/// </summary>
	public partial class wizardImport: BorderlessBaseForm
	{
		#region Callbacks
		private void wizardImportPage_CloseFromBack(object sender, PArgs e)
		{
			// Going back picks the source page from the importer's runtime type; a null
			// folderImporter matches none of the type patterns and falls to the
			// import-or-migration page.
			switch(folderImporter)
			{
				case PstImporter pst:
					e.Page = wizardPstImportSelectSourcePage;
					break;
				case DataFileImport emdf:
					e.Page = wizardEmdfImportSelectSourcePage;
					break;
				case OlmFileImporter olm:
					e.Page = wizardOlmImportSelectSourcePage;
					break;
				case MailClient.Import.Dbx.Importer dbx: //DbxImporter
					e.Page = wizardOutlookExpressPage1;
					break;
				default:
					e.Page = wizardImportOrMigrationPage;
					break;
			}
		}

		private void wizardImportPage_ShowFromNext(object sender, EventArgs e)
		{
			refreshFolders();
			// When an Outlook importer finds no folders at all, the user is warned and sent back
			// to the import-or-migration page instead of facing an empty tree.
			if(accountImporter is OutlookImporter && treeView_Folders.Nodes.Count==0)
			{
				MessageBox.Show(this, Forms.ImportOutlookNoPSTDescription, Forms.ImportOutlookNoPSTTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.SafeBeginInvokeNoCheck(() => { wizard1.ActivatePage(wizardImportOrMigrationPage, true); });
			}
		}

		private void wizardSelectFolderPage_CloseFromNext(object sender, PArgs e)
		{
			if(folderImporter!=null)
			{
				// Without a folder picked in the dialog, the target falls back to the first local
				// folder whose Type has the Inbox bit set, as setWindowsMailFolderName shows it.
				if(this.radio_WindowsMailSelectFolder_SpecificFolder.Checked)
						importerJob = new ImporterJob(UI_base.Import, (MailClient.Import.Importer)folderImporter, new DesktopUIImportTarget(new ImportTargetFolder(selectedMailFolder ?? Program.AccountManager.LocalFolders.Subfolders.FirstOrDefault(x=>(x.Type&FolderType.Inbox)>0))));
				else if(this.radio_WindowsMailSelectFolder_DefaultFolders.Checked)
					importerJob = new ImporterJob(UI_base.Import, (MailClient.Import.Importer)folderImporter, new DesktopUIImportTarget(new ImportTargetAccount(((UITargetAccount)combo_WindowsMailSelectFolder_Account.SelectedItem).Account)));
					else if(this.radio_WindowsMailSelectFolder_NewDataFile.Checked)
				{
					// If mounting the new data file yields null, importerJob is left unchanged,
					// yet the wizard still moves on to wizardImportPage below.
					var account=UIUtils.MountDataFile(text_WindowsMailSelectFolder_NewDataFile.Text, true);
					if(account!=null)
						importerJob=new ImporterJob(UI_base.Import, (MailClient.Import.Importer)folderImporter, new DesktopUIImportTarget(new ImportTargetAccount(account)));
				}
			}
			e.Page = wizardImportPage;
		}

		private void wizardSelectFolderPage_CloseFromBack(object sender, PArgs e)
		{
			e.Page = wizardImportPage;
			// Clears the rules state on the way back, so a different source chosen later starts
			// without rules until refreshFolders sets hasRules again.
			hasRules=false;
			controlCheckBoxImportRules.Visible=false;
		}

		private void wizardSelectFolderPage_ShowFromNext(object sender, EventArgs e)
		{
			setImportMigrationHeader();
			setWindowsMailFolderName();
			setEmdfFileName();
			fillAccountsCombo(combo_WindowsMailSelectFolder_Account);
			// The rules option is offered, and ticked by default, only when refreshFolders found
			// rules to import.
			controlCheckBoxImportRules.Visible=hasRules;
			controlCheckBoxImportRules.Checked=hasRules;
			var newDataFile=radio_WindowsMailSelectFolder_NewDataFile;
			// The new-data-file option shows only for a focused PST action when the DataAccounts
			// feature is enabled; with no focused item the null-conditional comparison is false
			// and the option stays hidden.
			newDataFile.Visible=label_WindowsMailSelectFolder_NewDataFile.Visible=tableLayout_WindowsMailSelectFolder_NewDataFile.Visible=
				((ImportAction)controlDataGridActions.FocusedItem)?.Type==ImportType.pst
					&& BrandingUtils.Features.HasFlag(ApplicationFeatures.DataAccounts);
		}

		private void controlCheckBoxImportRules_CheckedChanged(object sender, EventArgs e)
		{
			// Only importers that implement IImportRules receive the checkbox state; for any other
			// importer the change is ignored.
			if((folderImporter as IImportRules)is IImportRules importer)
			{
				importer.ImportRules=controlCheckBoxImportRules.Checked;
			}
		}

		private void TreeView_Folders_NodeCheckedChanged(object sender, TreeNodeEventArgs e)
		{
			// changingCheckStates keeps the handler from acting again while checkRecurrently sets
			// child nodes, so only the node the user toggled drives the cascade.
			if(!changingCheckStates)
			{
				changingCheckStates=true;
				checkRecurrently(e.Node);
				((IImportFolder)e.Node.Tag).Import=e.Node.Checked;
				changingCheckStates=false;
			}
		}
		#endregion

		#region Non-callbacks
		/// <summary>
		/// Depth-first, sets every descendant's tree check and its IImportFolder.Import to the
		/// parent's state, so a whole subtree is included or skipped together.
		/// </summary>
		private void checkRecurrently(TreeNode node)
		{
			foreach(TreeNode n in node.Nodes)
			{
				n.Checked=node.Checked;
				((IImportFolder)n.Tag).Import=node.Checked;
				checkRecurrently(n);
			}
		}

		/// <summary>
		/// Works in two passes: GetFolders first runs inside the long-operation dialog, then runs
		/// again while the tree is built. hasRules is raised when any account has rules importers,
		/// or set from HasRules for a single folder importer.
		/// </summary>
		void refreshFolders()
		{
			try
			{
				FormLongOperation.InitOperation(Forms.ImportLoadFolders, () =>
				{
					if(accountImporter!=null)
						foreach(var account in uiImportAccounts.Where(a=>a.Import))
						{
							foreach(var importer in account.GetCachedImporters().OfType<IImporterWithFolders>())
							{
								importer.GetFolders();
							}
							if(account.GetRulesImporters().Any())
								hasRules=true;
						}
					else if(folderImporter!=null)
					{
						folderImporter.GetFolders();
						if(folderImporter is IImportRules ir)
							hasRules=ir.HasRules();
					}
				});
			}
			catch(TargetInvocationException ex) when(ex.InnerException is ImportException ie)
			{
				// An ImportException raised inside the long operation reaches here wrapped in
				// TargetInvocationException; the message is shown and the tree left empty. Other
				// exceptions are not caught here.
				MessageBox.Show(ie.Message, Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				treeView_Folders.BeginUpdate();
				treeView_Folders.Nodes.Clear();
				treeView_Folders.EndUpdate();
				return;
			}
			treeView_Folders.BeginUpdate();
			treeView_Folders.Nodes.Clear();
			if(accountImporter!=null)
				foreach(var account in uiImportAccounts.Where(a=>a.Import))
				{
					foreach(var importer in account.GetCachedImporters().OfType<IImporterWithFolders>())
					{
						var directory=importer.GetFolders();
						if(directory!=null)
						{
							// Each account gets one root node per folder-capable importer,
							// labelled with the account name and expanded so its folders are
							// visible at once.
							var node=new TreeNode(account.AccountName)
										{
											Tag=directory,
											ImageIndex=9,
											SelectedImageIndex=9,
											Checked=directory.Import
										};
							addImportSubfolders(node, directory);
							treeView_Folders.Nodes.Add(node);
							node.Expand();
						}
					}
				}
			else if(folderImporter!=null)
			{
				var directory=folderImporter.GetFolders();
				if(directory!=null)
				{
					// For a single-source import, the root node takes the directory's own display
					// name and image 0, the plain folder image.
					var node=new TreeNode(directory.DisplayName)
								{
									Tag=directory,
									ImageIndex=0,
									SelectedImageIndex=0,
									Checked=directory.Import
								};
					addImportSubfolders(node, directory);
					treeView_Folders.Nodes.Add(node);
				}
			}
			treeView_Folders.EndUpdate();
		}

		private void addImportSubfolders(TreeNode node, IImportFolder directory)
		{
			foreach(var folder in directory.GetSubfolders())
			{
				// The image index must match the order built in defineTreeViewImages: 0 for an
				// ordinary folder, 6 contacts, 7 calendar, 9 tasks, 10 notes. For example, a
				// Calendar folder is drawn with the Day image.
				int folderIndex=0;
				switch(folder.FolderType)
				{
					case FolderType.Contacts:
						folderIndex=6;
						break;
					case FolderType.Calendar:
						folderIndex=7;
						break;
					case FolderType.Tasks:
						folderIndex=9;
						break;
					case FolderType.Notes:
						folderIndex=10;
						break;
				}
				var childNode=new TreeNode(folder.DisplayName)
							{
								Tag=folder,
								ImageIndex=folderIndex,
								SelectedImageIndex=folderIndex,
								Checked=folder.Import
							};
				// Children are filled recursively before the node is attached, so each subtree is
				// complete when added.
				addImportSubfolders(childNode, folder);
				node.Nodes.Add(childNode);
			}
		}

		/// <summary>
		/// Rebuilds the migration grid's columns: a checkbox bound to Import and the account name
		/// always, then one image column each for mails, calendars and contacts, only when at least
		/// one account offers that kind. Does nothing while uiImportAccounts is null.
		/// </summary>
		private void defineMigrationDataGridColumns()
		{
			if(uiImportAccounts==null)
				return;

			controlDataGrid_Migration_Accounts.BeginUpdate();
			controlDataGrid_Migration_Accounts.Columns.Clear();
			DataGridColumn column;
			column=new DataGridColumn(string.Empty, 25);
			column.SetBindingCheckBox("Import", null);
			column.UseFixedWidth=true;
			column.HorizontalAlign=HorizontalAlignment.Center;
			column.ContentHorizontalAlign=HorizontalAlignment.Center;
			column.ContentVerticalAlign=VerticalAlignment.Middle;
			column.EditMode=EditModeType.Manual_SingleClick;
			column.EditStyle=EditStyleType.CheckBox;
			controlDataGrid_Migration_Accounts.Columns.Add(column);
			column=new DataGridColumn(Resources.Importers.Importers_base.AccountName, 90)
								{
									Binding="AccountName"
								};
			controlDataGrid_Migration_Accounts.Columns.Add(column);

			bool isDark = controlDataGrid_Migration_Accounts.BackColor.IsDarkColor();
			// A 16×16 icon is scaled to the form's DPI, and isDark picks the icon variant that
			// suits the grid's background.
			sd.Size size = ScaleUtils.Scale(this, new sd.Size(16, 16));
			if(uiImportAccounts.Any(a=>a.ImportMails))
			{
				var mailType = MultiResImageResources.Mail.GetSuitableImageForSize(size, isDark).EnsureNotNull();
				column=new DataGridColumn(Forms.Messages, 25)
									{
										Image=mailType,
										DisplayMode=DataGridColumn.DisplayModeType.Image
									};
				column.SetBindingImage("ImportMails", mailType);
				column.UseFixedWidth=true;
				column.HorizontalAlign=HorizontalAlignment.Center;
				column.ContentHorizontalAlign=HorizontalAlignment.Center;
				column.ContentVerticalAlign=VerticalAlignment.Middle;
				column.EditMode=EditModeType.Manual_SingleClick;
				column.EditStyle=EditStyleType.CheckBox;
				controlDataGrid_Migration_Accounts.Columns.Add(column);
			}
			if(uiImportAccounts.Any(a=>a.ImportCalendars))
			{
				var calendarType = MultiResImageResources.Month.GetSuitableImageForSize(size, isDark).EnsureNotNull();
				column=new DataGridColumn(Forms.Calendar, 25)
								 {
										Image=calendarType,
										DisplayMode=DataGridColumn.DisplayModeType.Image
								 };
				column.SetBindingImage("ImportCalendars", calendarType);
				column.UseFixedWidth=true;
				column.HorizontalAlign=HorizontalAlignment.Center;
				column.ContentHorizontalAlign=HorizontalAlignment.Center;
				column.ContentVerticalAlign=VerticalAlignment.Middle;
				column.EditMode=EditModeType.Manual_SingleClick;
				column.EditStyle=EditStyleType.CheckBox;
				controlDataGrid_Migration_Accounts.Columns.Add(column);
			}
			if(uiImportAccounts.Any(a=>a.ImportContacts))
			{
				var contactsType = MultiResImageResources.UserOutline.GetSuitableImageForSize(size, isDark).EnsureNotNull();
				column=new DataGridColumn(Forms.Contacts, 25)
								 {
										Image=contactsType,
										DisplayMode=DataGridColumn.DisplayModeType.Image
								 };
				column.SetBindingImage("ImportContacts", contactsType);
				column.UseFixedWidth=true;
				column.HorizontalAlign=HorizontalAlignment.Center;
				column.ContentHorizontalAlign=HorizontalAlignment.Center;
				column.ContentVerticalAlign=VerticalAlignment.Middle;
				column.EditMode=EditModeType.Manual_SingleClick;
				column.EditStyle=EditStyleType.CheckBox;
				controlDataGrid_Migration_Accounts.Columns.Add(column);
			}
			controlDataGrid_Migration_Accounts.EndUpdate();
		}

		private void defineTreeViewImages()
		{
			sd.Size size = ScaleUtils.Scale(this, new sd.Size(16, 16));
			var folderImg = MultiResImageResources.Folder.GetSuitableImageForSize(size, false).EnsureNotNull();
			// The order of this array sets the image indices used by refreshFolders and
			// addImportSubfolders, 11 entries from 0 to 10; inserting or moving an entry changes
			// which icon each folder type shows.
			var imgGroup = new[] {
										folderImg,
										folderImg,
										folderImg,
										folderImg,
										MultiResImageResources.Trash.GetSuitableImageForSize(size, false).EnsureNotNull(), // Trash
										folderImg,
										MultiResImageResources.UserOutline.GetSuitableImageForSize(size, false).EnsureNotNull(), // Contacts
										MultiResImageResources.Day.GetSuitableImageForSize(size, false).EnsureNotNull(), // Calendar
										MultiResImageResources.DistributionList.GetSuitableImageForSize(size, false).EnsureNotNull(), // Distribution lists
										MultiResImageResources.Task.GetSuitableImageForSize(size, false).EnsureNotNull(), // Tasks
										MultiResImageResources.Note.GetSuitableImageForSize(size, false).EnsureNotNull(), // Notes
								};
			treeView_Folders.ImageList.Clear();
			treeView_Folders.ImageList.AddRange(imgGroup);
		}

		private void button_WindowsMailSelectFolder_SelectFolder_Click(object sender, EventArgs e)
		{
			// The picker accepts Inbox folders plus every folder type among the top-level source
			// subfolders marked for import; deeper subfolders are not looked at.
			var allowedFolders=FolderType.Inbox;
			if(folderImporter!=null)
			{
				var folders=folderImporter.GetFolders();
				if(folders!=null)
					foreach(var type in folders.GetSubfolders().Where(f=>f.Import).Select(f=>f.FolderType).Distinct())
						allowedFolders|=type;
			}
			using(var dialog=new formSelectFolder(this.selectedMailFolder, allowedFolders, false, false))
				if(dialog.ShowDialog(this)==DialogResult.OK)
				{
					this.selectedMailFolder=dialog.SelectedFolder;
					this.setWindowsMailFolderName();
				}
		}

		private void button_WindowsMailSelectFolder_NewDataFile_Click(object sender, EventArgs e)
		{
			// The save dialog opens at the directory and file name already in the text box, and
			// the chosen path is kept in newDataFilePath so later visits show it.
			using(var dialog=new SaveFileDialog())
			{
				dialog.DefaultExt="emdf";
				dialog.Filter=$"{string.Format(DataFile.BrandDataFile, BrandingUtils.BrandName)} (*.emdf)|*.emdf";
				dialog.RestoreDirectory=true;
				dialog.InitialDirectory=Path.GetDirectoryName(text_WindowsMailSelectFolder_NewDataFile.Text);
				dialog.FileName=Path.GetFileName(text_WindowsMailSelectFolder_NewDataFile.Text);
				if(dialog.ShowDialog(this)==DialogResult.OK)
				{
					newDataFilePath=dialog.FileName;
					setEmdfFileName();
				}
			}
		}
		#endregion

		#region Supporting methods

		private void setImportMigrationHeader()
		{
			var action=(ImportAction)controlDataGridActions.FocusedItem;
			// One title, "import from" plus the focused action's label, is shared by four page
			// headers.
			this.header_ImportOrMigrationPage.Title=this.header_ImportPage.Title=this.header_MigrationPage.Title=this.header_WindowsMail_SelectFolder.Title=string.Format(Forms.ImportFrom, action.Label);
		}

		private void setWindowsMailFolderName()
		{
			// With no folder picked, shows the same inbox fallback the import target uses, or an
			// empty string when no local inbox exists.
			if(selectedMailFolder!=null)
				this.text_WindowsMailSelectFolder_SpecificFolder.Text=selectedMailFolder.DisplayName;
			else
				this.text_WindowsMailSelectFolder_SpecificFolder.Text=Program.AccountManager.LocalFolders.Subfolders.FirstOrDefault(x => (x.Type&FolderType.Inbox)>0)?.DisplayName??string.Empty;
		}

		private void setEmdfFileName()
		{
			// Unless the user chose a path, the data file is named after the PST source with an
			// .emdf extension. For example, C:\Mail\archive.pst gives C:\Mail\archive.emdf.
			if(newDataFilePath!=null)
				text_WindowsMailSelectFolder_NewDataFile.Text=newDataFilePath;
			else
				text_WindowsMailSelectFolder_NewDataFile.Text=Path.Combine(Path.GetDirectoryName(text_PstImportSelectSource_PstFileLocation.Text)??string.Empty, Path.GetFileNameWithoutExtension(text_PstImportSelectSource_PstFileLocation.Text)+".emdf");
		}
		#endregion

		#region Events
		private void radio_SelectFolder_CheckedChanged(object sender, EventArgs e)
		{
			// Each text box and browse button is enabled only while its radio is checked; the
			// account combo is enabled only while the default-folders option is the active one.
			this.text_WindowsMailSelectFolder_SpecificFolder.Enabled=this.radio_WindowsMailSelectFolder_SpecificFolder.Checked;
			this.button_WindowsMailSelectFolder_SelectFolder.Enabled=this.radio_WindowsMailSelectFolder_SpecificFolder.Checked;
			this.text_WindowsMailSelectFolder_NewDataFile.Enabled=this.radio_WindowsMailSelectFolder_NewDataFile.Checked;
			this.button_WindowsMailSelectFolder_NewDataFile.Enabled=this.radio_WindowsMailSelectFolder_NewDataFile.Checked;
			this.combo_WindowsMailSelectFolder_Account.Enabled=!this.radio_WindowsMailSelectFolder_SpecificFolder.Checked&&!this.radio_WindowsMailSelectFolder_NewDataFile.Checked;
		}

		private void controlDataGrid_Migration_Accounts_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Space)
			{
				// Space flips Import on every selected row. The grid is then invalidated because
				// the flags changed outside the grid's own editing.
				foreach(UIImportAccount account in controlDataGrid_Migration_Accounts.SelectedItems)
				{
					account.Import=!account.Import;
				}
				controlDataGrid_Migration_Accounts.Invalidate();
			}
		}

		private void button_FullDiskAccessOpen_Click(object sender, EventArgs e)
		{
			// Opens the macOS privacy settings pane for Full Disk Access through the
			// system-preferences URL scheme.
			AppKit.NSWorkspace.SharedWorkspace.OpenUrl(new Foundation.NSUrl("x-apple.systempreferences:com.apple.preference.security?Privacy_AllFiles"));
		}
		#endregion

		#region Csv callbacks
		private void wizardCsvImportPage1_ShowFromNext(object sender, EventArgs e)
		{
			// The default contact folder is chosen only on the first visit, so a folder the user
			// picked earlier survives going back and forth.
			if(selectedContactFolder==null)
				selectedContactFolder=UIUtils.GetDefaultFolderWithFallback(Program.AccountManager.DefaultLocalAccount, SpecialFolderType.Contact);
			CSV_updateSelectedFolder();
		}

		/// <summary>
		/// Checks values entered in <see cref="wizardCsvImportPage1"/> page.
		/// </summary>
		/// <param name="sender">Object sending event.</param>
		/// <param name="e">Event parameters.</param>
		private void wizardCsvImportPage1_CloseFromNext(object sender, PArgs e)
		{
			// The checks run in order: empty path, missing file, no target folder. Each cancels
			// the move and keeps the user on the first CSV page with a message.
			if(this.textBox_Csv_SelectFile.Text=="")
			{
				e.Cancel=true;
				e.Page=this.wizardCsvImportPage1;
				MessageBox.Show(this, Forms.CsvSelectFile, MessageBoxIcon.Information);
				return;
			}
			if(!File.Exists(textBox_Csv_SelectFile.Text))
			{
				e.Cancel=true;
				e.Page=wizardCsvImportPage1;
				MessageBox.Show(this, Forms.PleaseSelectAnExistingfile, MessageBoxIcon.Information);
				return;
			}
			if(selectedContactFolder==null)
			{
				e.Cancel=true;
				e.Page=this.wizardCsvImportPage1;
				MessageBox.Show(this, Forms.SelectAContactFolderToImport, MessageBoxIcon.Information);
				return;
			}
			// Either the delimiter is auto-detected, or the semicolon checkbox picks between ';'
			// and ','.
			CsvImport importer;
			if(this.check_Csv_AutoDetectDelimiter.Checked)
			{
				importer=new CsvImport(this.textBox_Csv_SelectFile.Text, true);
			}
			else
			{
				importer=new CsvImport(this.textBox_Csv_SelectFile.Text, this.check_Csv_SemicolonDelimiter.Checked ? ';' : ',');
			}
			importerJob=new ImporterJob(UI_base.Import, importer, new DesktopUIImportTarget(new ImportTargetFolder(selectedContactFolder)));
			this.importedCsvFile=importer.LoadCsvFile();
			// When LoadCsvFile returns null, the wizard stays on the first page; no message is
			// shown here, even though importerJob has already been replaced.
			if(this.importedCsvFile==null)
			{
				e.Cancel=true;
				e.Page=this.wizardCsvImportPage1;
				return;
			}
			// Open the second page to set up parameters
			e.Page=this.wizardCsvImportPage2;
			// Any encoding other than UTF8Encoding or UnicodeEncoding, UTF-32 included, counts as
			// non-Unicode and reveals the encoding selector.
			bool anyAnsi=!(this.importedCsvFile.Encoding is UTF8Encoding)&&!(this.importedCsvFile.Encoding is UnicodeEncoding);
			this.label_Csv_Encoding.Visible=this.combo_Csv_Encoding.Visible=anyAnsi;
			// If the file is not in Unicode - allow the user to set up the character encoding
			if(anyAnsi)
			{
				// The combo is filled only on the first visit, with the encodings that
				// isSupportedEncoding accepts.
				if(this.combo_Csv_Encoding.Items.Count==0)
				{
					var defaultEncodingInfo=default(UIEncodingInfo);
					var ansiEncodingInfo=default(UIEncodingInfo);
					var ansi=Encoding.GetEncoding(0);
					foreach(var encodingInfo in Encoding.GetEncodings())
					{
						var encoding=encodingInfo.GetEncoding();
						if(isSupportedEncoding(encoding))
						{
							var uEncodingInfo=new UIEncodingInfo(encodingInfo, encoding);
							// Keeps the first matching entry for the file's detected encoding and
							// for the code-page-0 encoding. These decide the selection below:
							// detected first, then code page 0, then the first item.
							if(defaultEncodingInfo==null)
							{
								if(encoding==this.importedCsvFile.Encoding)
								{
									defaultEncodingInfo=uEncodingInfo;
								}
							}
							if(ansiEncodingInfo==null)
							{
								if(encoding==ansi)
								{
									ansiEncodingInfo=uEncodingInfo;
								}
							}
							this.combo_Csv_Encoding.Items.Add(uEncodingInfo);
						}
					}
					if(defaultEncodingInfo!=null)
					{
						this.combo_Csv_Encoding.SelectedItem=defaultEncodingInfo;
					}
					else
					{
						if(ansiEncodingInfo!=null)
						{
							this.combo_Csv_Encoding.SelectedItem=ansiEncodingInfo;
						}
						else
						{
							if(this.combo_Csv_Encoding.Items.Count>0)
							{
								this.combo_Csv_Encoding.SelectedIndex=0;
							}
						}
					}
				}
				else
				{
					// On later visits the existing list is searched for the newly loaded file's
					// encoding, compared with ==, which for Encoding objects compares references.
					// Without a match the first entry is selected.
					bool found=false;
					foreach(UIEncodingInfo encodingInfo in this.combo_Csv_Encoding.Items)
					{
						if(encodingInfo.Encoding==this.importedCsvFile.Encoding)
						{
							found=true;
							this.combo_Csv_Encoding.SelectedItem=encodingInfo;
							break;
						}
					}
					if(!found)
					{
						this.combo_Csv_Encoding.SelectedIndex=0;
					}
				}
			}
		}
		#endregion

	}
}

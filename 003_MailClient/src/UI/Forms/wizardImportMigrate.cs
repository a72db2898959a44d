/*
 * Drives the import wizard from choosing an action to running the import. fillActionsDatagrid
 * builds the list of actions for the first page. Once an action is focused, PrepareNewPage maps
 * its type to the next wizard page; for application sources such as Thunderbird, Postbox and
 * MailApp it also creates the accountImporter that the migration step reads later. On finish,
 * Wizard1CloseFromFinish turns the chosen uiImportAccounts into an ImporterJob: either each
 * account is migrated into its own account, or everything is imported into one folder or account.
 * The job then runs under a progress dialog, while the better-configuration pages step through
 * importAccountBetterConfigurations one entry at a time.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Collections;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Import;
using MailClient.Import.IncrediMail;
using MailClient.Import.MailApp;
using MailClient.Import.Thunderbird;
using MailClient.Import.Version6;
using MailClient.Storage.Application;
using MailClient.UI.FileFolderBrowserDialogEx;
using MailClient.UI.Wizard;
using MailClient.Utils;
using MailClient.Protocols.CalDav;
using MailClient.Protocols;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
	public partial class wizardImport : BorderlessBaseForm
	{
		/// <summary>
		/// Fills grid control with import and/or migration actions.
		/// </summary>
		[MemberNotNull(nameof(listActions))]
		private void fillActionsDatagrid()
		{
			// A new list replaces any earlier one, and the MemberNotNull attribute tells the
			// compiler that listActions is set when this method returns. Rows are added in two
			// groups, applications first and then files, in the order of the Add calls.
			listActions = new BindableList<ImportAction>();

			// Applications
			listActions.Add(new ImportAction(ImportGroup.Application, ImportType.MailApp, Resources.Importers.Importers_base.MailApp));
			listActions.Add(new ImportAction(ImportGroup.Application, ImportType.Thunderbird, Resources.Importers.Importers_base.Thunderbird));
			listActions.Add(new ImportAction(ImportGroup.Application, ImportType.Postbox, Resources.Importers.Importers_base.Postbox));

			// Files
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.settings, string.Format(Resources.Importers.Importers_base.Settings, BrandingUtils.BrandName)));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.EmlFolder, Resources.Importers.Importers_base.EmlFiles));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.mbox, Resources.Importers.Importers_base.Mbox));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.iCalendar, Resources.Importers.Importers_base.iCalendar));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.vCard, Resources.Importers.Importers_base.vCard));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.vNote, Resources.Importers.Importers_base.vNote));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.csv, Resources.Importers.Importers_base.CSV));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.pst, Resources.Importers.Importers_base.PST));
			// The application-data (emdf) row is added only when the branding features include
			// DataAccounts.
			if (BrandingUtils.Features.HasFlag(ApplicationFeatures.DataAccounts))
				listActions.Add(new ImportAction(ImportGroup.File, ImportType.emdf, string.Format(Resources.Importers.Importers_base.Emdf, BrandingUtils.BrandName)));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.rwz, Resources.Importers.Importers_base.RWZ));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.olm, Resources.Importers.Importers_base.OLM));
			listActions.Add(new ImportAction(ImportGroup.File, ImportType.WindowsAddressBook, Resources.Importers.Importers_base.WindowsAddressBook));
		}

		/// <summary>
		/// Front-end event. If an action is selected in the grid, enables "Next" button.
		/// </summary>
		private void controlDataGridActions_FocusedIndexChanged(object sender, DataGridFocusedIndexChangedEventArgs e)
		{
			// Next stays disabled while nothing is focused, so WizardPage1CloseFromNext can cast
			// FocusedItem without a null check.
			wizard1.NextEnabled = controlDataGridActions.FocusedItem != null;
		}

		/// <summary>
		/// Front-end event. Picks a container (page that contains user controls) for next page.
		/// </summary>
		private void WizardPage1CloseFromNext(object sender, PageEventArgs e)
		{
			// The null-forgiving cast relies on Next having been enabled only while a row was
			// focused, as the focus and double-click handlers arrange.
			var selection = (ImportAction)controlDataGridActions.FocusedItem!;
			// e.Page receives the page picked for the chosen action type.
			e.Page = PrepareNewPage(selection.Type);
		}

		/// <summary>
		/// Front-end method. Changes wizard layout according to user' previous (1st page) selection.
		/// </summary>
		private WizardPage PrepareNewPage(ImportType pageType)
		{
			// The null-forgiving initializer is overwritten in every case that does not throw.
			WizardPage finalPage = null!;

			switch (pageType)
			{
				// Microsoft Outlook
				case ImportType.pst:
					finalPage = wizardPstImportSelectSourcePage;
					break;

				// Microsoft Transporter
				case ImportType.rwz:
					finalPage = wizardRwzImportSelectSourcePage;
					break;

				// Microsoft Outlook for Mac
				case ImportType.olm:
					finalPage = wizardOlmImportSelectSourcePage;
					break;

				// Microsoft Windows Address Book
				case ImportType.WindowsAddressBook:
					finalPage = wizardWABPage1;
					break;

				// Thunderbird
				case ImportType.Thunderbird:
					finalPage = PrepareThunderbirdPage();
					break;

				case ImportType.Postbox:
					finalPage = PreparePostboxPage();
					break;

				// Microsoft Outlook Express
				case ImportType.EmlFolder:
					finalPage = wizardEmlImportPage;
					break;

				// The Bat
				case ImportType.TheBat:
					finalPage = wizardTheBatImportPage;
					break;

				// iCalendar
				case ImportType.iCalendar:
					finalPage = wizardICSImportPage;
					break;

				// vCard
				case ImportType.vCard:
					finalPage = wizardVCFImportPage;
					break;

				// vNotes
				case ImportType.vNote:
					finalPage = wizardICSNotePage;
					break;

				// MailApp
				case ImportType.MailApp:
					// MailApp and IncrediMail share the import-or-migration page, and the importer
					// created here is what Wizard1CloseFromFinish later reads through
					// accountImporter. The settings check box is hidden for MailApp and shown for
					// IncrediMail.
					accountImporter = new MailAppImporter();
					check_ImportSettings.Visible = false;
					finalPage = wizardImportOrMigrationPage;
					break;

				// CSV
				case ImportType.csv:
					finalPage = wizardCsvImportPage1;
					break;

				// Mbox
				case ImportType.mbox:
					finalPage = wizardMboxImportPage;
					break;

				// Application settings
				case ImportType.settings:
					finalPage = wizardSettingsSelectSourcePage;
					break;

				case ImportType.Version6:
					finalPage = wizardVersion6TypesPage;
					break;

				case ImportType.IncrediMail:
					accountImporter = new IncrediMailImporter();
					check_ImportSettings.Visible = true;
					finalPage = wizardImportOrMigrationPage;
					break;

				// Application data
				case ImportType.emdf:
					finalPage = wizardEmdfImportSelectSourcePage;
					break;

				default:
					// Any ImportType without a case here throws instead of returning a null page,
					// so a new action added to the grid needs a matching case.
					throw new NotImplementedException("Unknown wizard.");
			}

			return finalPage;
		}

		private WizardPage PrepareThunderbirdPage()
		{
			// Thunderbird passes its own resources unchanged. The shared helper below performs the
			// install and running checks.
			return PrepareThunderbirdOrPostboxPage("Thunderbird",
				ThunderbirdImporter.CreateThunderbird, // createFunc
				ThunderbirdImporter.IsThunderbirdInstalled, // isInstalledFunc
				ThunderbirdImporter.IsThunderbirdRunning, // isRunningFunc
				() => string.Format(Resources.Importers.Thunderbird.ThunderbirdIsRunning, Application.ProductName), // isRunningTextFunc
				() => Resources.Importers.Thunderbird.ThunderbirdIsRunningTitle, // isRunningTitleFunc
				() => Resources.UI.Forms.ThunderbirdNotInstalled, // MessageBoxTextFunc
				() => Resources.UI.Forms.ThunderbirdNotInstalledTitle, // MessageBoxTitleFunc
				() => Resources.Importers.Thunderbird.SelectThunderbirdDataFilePath // folderDialogDescriptionFunc
				);
		}

		private WizardPage PreparePostboxPage()
		{
			// Postbox reuses the Thunderbird resources by replacing the word Thunderbird with
			// Postbox in each string, so the text only changes where a resource contains that
			// exact word.
			return PrepareThunderbirdOrPostboxPage("Postbox",
				ThunderbirdImporter.CreatePostbox, // createFunc
				ThunderbirdImporter.IsPostboxInstalled, // isInstalledFunc
				ThunderbirdImporter.IsPostboxRunning, // isRunningFunc
				() => string.Format(Resources.Importers.Thunderbird.ThunderbirdIsRunning.Replace("Thunderbird", "Postbox"), Application.ProductName), //isRunningTextFunc
				() => Resources.Importers.Thunderbird.ThunderbirdIsRunningTitle.Replace("Thunderbird", "Postbox"), //isRunningTitleFunc
				() => Resources.UI.Forms.ThunderbirdNotInstalled.Replace("Thunderbird", "Postbox"), // MessageBoxTextFunc
				() => Resources.UI.Forms.ThunderbirdNotInstalledTitle.Replace("Thunderbird", "Postbox"), // MessageBoxTitleFunc
				() => Resources.Importers.Thunderbird.SelectThunderbirdDataFilePath.Replace("Thunderbird", "Postbox") // folderDialogDescriptionFunc
				);
		}

		/// <summary>
		/// When the application is installed, this loops while it is running and asks Retry or
		/// Cancel; cancelling while it still runs sends the user back to wizardImportInitial. When
		/// it is not installed, answering Yes opens a folder browser, and a ThunderbirdImporter is
		/// built over the chosen path. Answering No or cancelling the dialog also returns to the
		/// first page. The strings are passed as functions, so each resource is read only when its
		/// message is actually shown.
		/// </summary>
		private WizardPage PrepareThunderbirdOrPostboxPage(
			string appName,
			Func<AccountImporter> createFunc, // Create probably using 'ThunderbirdImporter'.
			Func<bool> isInstalledFunc, // 'IsInstalled()' property of 'ThunderbirdImporter'.
			Func<bool> isRunningFunc, // 'IsRunning()' property of 'ThunderbirdImporter'.
			Func<string> isRunningTextFunc, // 'ThunderbirdIsRunning' message box text resource.
			Func<string> isRunningTitleFunc, // 'ThunderbirdIsRunningTitle' message box title resource.
			Func<string> notInstalledTextFunc, // 'ThunderbirdNotInstalled' message box text resource.
			Func<string> notInstalledTitleFunc, // 'ThunderbirdNotInstalledTitle' message box title resource.
			Func<string> selectDataFilePathDescFunc // 'SelectThunderbirdDataFilePath' Folder browser dialog description resource.
			)
		{
			WizardPage finalPage = null!;
			if (isInstalledFunc())
			{
				bool running = isRunningFunc();
				// running is re-read after each Retry, so the loop ends once the app is closed.
				// Any answer other than Retry breaks out with running still true.
				while (running)
				{
					if (MessageBox.Show(isRunningTextFunc(),
							isRunningTitleFunc(), MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) !=
						DialogResult.Retry)
						break;

					running = isRunningFunc();
				}

				if (running)
					finalPage = wizardImportInitial;
				else
				{
					// Visible and Checked are set together: the settings box is shown and
					// pre-ticked only for Postbox, and hidden and unticked for Thunderbird.
					check_ImportSettings.Visible = check_ImportSettings.Checked = appName == "Postbox";
					accountImporter = createFunc();
					finalPage = wizardImportOrMigrationPage;
				}
			}
			else
			{
				if (MessageBox.Show(this, notInstalledTextFunc(),
						notInstalledTitleFunc(), MessageBoxButtons.YesNo,
						MessageBoxIcon.Error) == DialogResult.Yes)
				{
					using (var folderBrowserDialogEx = new FolderBrowserDialogEx())
					{
						folderBrowserDialogEx.Description = selectDataFilePathDescFunc();
						if (folderBrowserDialogEx.ShowDialog() == DialogResult.OK)
						{
							check_ImportSettings.Visible = true;
							// The manual-path branch builds the importer with the
							// ThunderbirdImporter constructor for both apps instead of createFunc.
							// It makes the settings box visible without changing its Checked
							// state.
							accountImporter = new ThunderbirdImporter(folderBrowserDialogEx.SelectedPath);
							finalPage = wizardImportOrMigrationPage;
						}
						else
							finalPage = wizardImportInitial;
					}
				}
				else
					finalPage = wizardImportInitial;
			}

			return finalPage;
		}


		/// <summary>
		/// Stops the disk-access timer, then disposes the job and the folder importer only when
		/// they implement IDisposable, clearing each field after disposal.
		/// </summary>
		private void WizardImport_FormClosed(object sender, FormClosedEventArgs e)
		{
			EnableFullDiskAccessTimer(false);
			if (importerJob is IDisposable disposableJob)
			{
				disposableJob.Dispose();
				importerJob = null;
			}
			if (folderImporter is IDisposable disposableFolderImporter)
			{
				disposableFolderImporter.Dispose();
				folderImporter = null;
			}
		}

		private void Wizard1CloseFromFinish(object sender, CancelEventArgs e)
		{
			// importerJob is created here only when uiImportAccounts is set. The block after this
			// one runs whenever importerJob is non-null, whether or not it was created here.
			if (uiImportAccounts != null)
			{
				importerJob = new ImporterJob(Resources.UI_base.Import);

				// Migration gives each selected account its own target account. Otherwise every
				// item goes to the single folder or account chosen on the folder-selection page.
				if (radio_ImportOrMigration_Migration.Checked)
				{
					// Only accounts whose Import flag is set are migrated.
					foreach (UIImportAccount uiAccount in uiImportAccounts.Where((a) => a.Import))
					{
						IAccountWithFolder? account = null;
						var accountConf = uiAccount.GetAccountConfiguration();
						if (accountConf != null)
						{
							// The account group is registered before the account is added, so the
							// new account refers to a group the manager already holds; the
							// Contains check keeps the same group from being added twice.
							if (accountConf.AccountGroup != null && !Program.AccountManager.AccountGroups.Contains(accountConf.AccountGroup))
							{
								Program.AccountManager.AccountGroups.Add(accountConf.AccountGroup);
							}
							account = Program.AccountManager.Add(accountConf, nameof(wizardImport)) as IAccountWithFolder;
						}
						// When there is no configuration, or the added account does not expose
						// folders, the items go to the fallback mail account instead.
						account ??= Program.AccountManager.FallbackMailAccount;
						var uiImportTarget = new DesktopUIImportTarget(new ImportTargetAccount(account));

						foreach (var last in uiAccount.GetCachedImporters())
						{
							importerJob.Add(last, uiImportTarget);
						}

						// Rules importers are queued only when the account-rules box is checked.
						// Search importers are queued for every selected account, into a
						// search-folder target rather than the account.
						if (controlCheckBoxImportAccountRules.Checked)
						{
							foreach (var last in uiAccount.GetRulesImporters())
							{
								importerJob.Add(last, uiImportTarget);
							}
						}

						var uiSearchTarget = new ImportTargetSearchFolder();

						foreach (var last in uiAccount.GetSearchImporters())
						{
							importerJob.Add(last, uiSearchTarget);
						}
					}

					// Added account settings from Mail App import.
					if (importSettings == true || (check_ImportSettings.Visible && check_ImportSettings.Checked))
					{
						// Settings importers get ImportTarget.Null because they have no folder or
						// account target. They are queued when importSettings is true, or when the
						// settings box is visible and ticked, as PrepareThunderbirdOrPostboxPage
						// leaves it for Postbox.
						foreach (var settingImporter in accountImporter.GetSettingsImporters())
						{
							importerJob.Add(settingImporter, ImportTarget.Null);
						}
					}
				}
				else
				{
					Import.IImportTarget? importTarget;

					if (radio_WindowsMailSelectFolder_SpecificFolder.Checked)
					{
						// A folder the user picked takes priority. With none picked, the first
						// Inbox-flagged subfolder of the local folders is used, and FirstOrDefault
						// gives null if no such subfolder exists.
						var importFolder = selectedMailFolder;
						if (importFolder == null)
						{
							var localFolders = Program.AccountManager.LocalFolders;
							importFolder = localFolders.Subfolders
								.FirstOrDefault(x => x.Type.HasFlag(FolderType.Inbox));
						}

						importTarget = new DesktopUIImportTarget(new ImportTargetFolder(importFolder!));
					}
					else
					{
						// The selected item is cast to UITargetAccount, the item type that
						// fillAccountsCombo adds, and the result is treated as non-null.
						var targetAccount = (combo_WindowsMailSelectFolder_Account.SelectedItem as UITargetAccount)!.Account;
						importTarget = new DesktopUIImportTarget(new ImportTargetAccount(targetAccount));
					}

					// In this mode every listed account is imported, without the Import-flag
					// filter used in migration, and all of them share the single importTarget.
					foreach (var uiAccount in uiImportAccounts)
					{
						foreach (var importer in uiAccount.GetCachedImporters())
						{
							importerJob.Add(importer, importTarget);
						}

						if (controlCheckBoxImportRules.Checked)
						{
							foreach (var importer in uiAccount.GetRulesImporters())
							{
								importerJob.Add(importer, importTarget);
							}
						}
					}

					var uiSearchTarget = new ImportTargetSearchFolder();

					// Search importers are added in a second pass, after all mail and rules
					// importers from every account have been added.
					foreach (var uiAccount in uiImportAccounts)
					{
						foreach (var last in uiAccount.GetSearchImporters())
						{
							importerJob.Add(last, uiSearchTarget);
						}
					}
				}
			}

			if (importerJob != null)
			{
				// A Version6 import stops here when the rules check returns false; setting
				// e.Cancel cancels the finish and keeps the wizard open.
				if (importerJob.Importer is Version6Importer version6Importer && !version6Importer.CheckAndAskForRulesToBeSkipped())
				{
					e.Cancel = true;
					return;

				}

				// ShowDialog blocks until the progress form closes. ImportDataWorker is handed to
				// that form as the work it runs.
				using (var formProgress = new formProgress(importerJob.Name, importerJob.ImportDataWorker, false))
				{
					formProgress.ShowDialog();
				}

				// FocusedItem is read again to find which first-page action led to this finish.
				var each = (ImportAction)controlDataGridActions.FocusedItem!;
				// For an Outlook Express import with auto-detect checked and no WAB root file
				// found, the user is offered a WAB contacts import. Yes opens the WAB page
				// standalone and cancels the finish, so the wizard stays open.
				if (each != null && !IsDisposed && each.Type.Equals(ImportType.OutlookExpress) && this.radio_Express_AutoDetect.Checked && WabImporter.GetRootFileName() == null)
				{
					if (MessageBox.Show(this, Resources.Importers.Importers_base.ImportWabContactsQuestion, Resources.Importers.Importers_base.OutlookExpress, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						wizardWABPage1_ShowFromNext(this, EventArgs.Empty);
						wizard1.ActivatePage(wizardWABPage1, showStandalone: true);
						e.Cancel = true;
					}
				}

				// Items that went into local folders would not be visible while ShowLocalFolders
				// is off, so the user is asked whether to turn that setting on.
				if (importerJob.ImportedToLocalFolders && !CommonSettings.ShowLocalFolders)
				{
					{
						if (MessageBox.Show(this, Resources.UI.Forms.ImportedToLocalFolders, Resources.UI.Forms.LocalFoldersHidden, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							CommonSettings.ShowLocalFolders = true;
						}
					}
				}

				// importerJob is disposed and cleared here only when its Importer is disposable.
				// Otherwise the job stays until WizardImport_FormClosed checks it.
				if (importerJob.Importer is IDisposable disposableImporter)
				{
					disposableImporter.Dispose();
					importerJob = null;
				}
			}
		}

		private void controlDataGridActions_DoubleClick(object sender, EventArgs e)
		{
			// A double-click acts like Next, but only when a row is focused.
			if (controlDataGridActions.FocusedItem != null)
				wizard1.Next();
		}

		private void fillAccountsCombo(ComboBoxWithDataGrid combo)
		{
			// Index 0 is the fallback account labelled as local folders, and SelectedIndex 0
			// selects it. Other accounts are listed only if they expose folders and are not
			// IIMAccount.
			combo.Items.Clear();
			// Add default (fallback) account.
			combo.Items.Add(new UITargetAccount(Program.AccountManager.FallbackMailAccount, Resources.UI.Forms.LocalFolders));

			foreach (IAccount account in Program.AccountManager.Accounts)
			{
				if (account is IAccountWithFolder && !(account is IIMAccount))
				{
					combo.Items.Add(new UITargetAccount((IAccountWithFolder)account, account.Configuration.AccountName));
				}
			}
			combo.SelectedIndex = 0;
		}

		private void wizardAccountBetterConfiguration_ShowFromNext(object sender, EventArgs e)
		{
			fillBetterConfigurationPage();
		}

		private void fillBetterConfigurationPage()
		{
			// Nothing is filled until displayedBetterConfigurationForAccount has been set.
			if (displayedBetterConfigurationForAccount != null)
			{

				// Clearing the flag makes the first double-click on the freshly filled page toggle
				// a row.
				accountServices_selectionChanged = false;

				group_BetterConfiguration_PopImap.Visible = displayedBetterConfigurationForAccount.CanChangeFromPop3ToImap;
				radio_BetterConfiguration_Imap.Checked = displayedBetterConfigurationForAccount.ChangeFromPop3ToImap;
				IBindableList<UIServiceItem> m_ServiceItems = new BindableList<UIServiceItem>();
				// Rows are built only for the Mail, Calendar and Contacts bits already present in
				// EnabledServices. wizardAccountBetterConfiguration_CloseFromNext later rebuilds
				// the flags from these rows.
				if ((displayedBetterConfigurationForAccount.EnabledServices & AccountType.Mail) != 0)
				{
					m_ServiceItems.Add(new UIServiceItem(AccountType.Mail));
				}
				if ((displayedBetterConfigurationForAccount.EnabledServices & AccountType.Calendar) != 0)
				{
					m_ServiceItems.Add(new UIServiceItem(AccountType.Calendar));
				}
				if ((displayedBetterConfigurationForAccount.EnabledServices & AccountType.Contacts) != 0)
				{
					m_ServiceItems.Add(new UIServiceItem(AccountType.Contacts));
				}

				// The grid and its label are hidden when there are no rows, and the data source is
				// set even when the list is empty.
				dataGrid_BetterConfiguration_Services.Visible = label_BetterConfiguration_Services.Visible = m_ServiceItems.Count > 0;
				dataGrid_BetterConfiguration_Services.SetDataSource<UIServiceItem>(m_ServiceItems, null);

				header_Services.Description = string.Format(Resources.UI.Forms.ABetterConfiguration, displayedBetterConfigurationForAccount.AccountName);
				label_BetterConfiguration_Services.Text = string.Format(Resources.UI.Forms.AvailableServicesFor, displayedBetterConfigurationForAccount.AccountName);

				// The page is marked as the finish page only for the last entry; with three
				// entries, only the third is a finish page.
				wizardAccountBetterConfiguration.IsFinishPage = importAccountBetterConfigurations.Last() == displayedBetterConfigurationForAccount;
			}
		}

		private void wizardAccountBetterConfiguration_CloseFromBack(object sender, PageEventArgs e)
		{
			// Steps back through the list: from index 2 it shows entry 1. From index 0, or when
			// nothing is displayed (-1), it resets importSettings and the displayed entry and
			// returns to wizardMigrationPage.
			var index = displayedBetterConfigurationForAccount != null ? importAccountBetterConfigurations.IndexOf(displayedBetterConfigurationForAccount) : -1;
			if (index > 0)
			{
				displayedBetterConfigurationForAccount = importAccountBetterConfigurations[index - 1];
				e.Page = wizardAccountBetterConfiguration;
				fillBetterConfigurationPage();
			}
			else
			{
				importSettings = null;
				displayedBetterConfigurationForAccount = null;
				e.Page = wizardMigrationPage;
			}
		}

		private void wizardAccountBetterConfiguration_CloseFromNext(object sender, PageEventArgs e)
		{
			// EnabledServices is rebuilt from scratch: it starts at EmailAccount and gains each
			// checked row's type. For example, Mail checked and Calendar unchecked gives
			// EmailAccount | Mail.
			displayedBetterConfigurationForAccount.EnabledServices = AccountType.EmailAccount;
			foreach (UIServiceItem srvItem in dataGrid_BetterConfiguration_Services.DataSource ?? Array.Empty<UIServiceItem>())
			{
				if (srvItem.Checked)
				{
					displayedBetterConfigurationForAccount.EnabledServices |= srvItem.AccountType;
				}
			}

			// The IMAP radio is applied only where the POP3-to-IMAP change is allowed, the same
			// condition that makes its group visible in fillBetterConfigurationPage.
			if (displayedBetterConfigurationForAccount.CanChangeFromPop3ToImap)
				displayedBetterConfigurationForAccount.ChangeFromPop3ToImap = radio_BetterConfiguration_Imap.Checked;

			int index = importAccountBetterConfigurations.IndexOf(displayedBetterConfigurationForAccount);
			// Moves to the next entry and stays on this page. After the last entry, or when the
			// entry is not in the list, the displayed entry is cleared and e.Page is left
			// unchanged.
			if (index < importAccountBetterConfigurations.Count - 1 && index >= 0)
			{
				displayedBetterConfigurationForAccount = importAccountBetterConfigurations[index + 1];
				e.Page = wizardAccountBetterConfiguration;
				fillBetterConfigurationPage();
			}
			else
			{
				displayedBetterConfigurationForAccount = null;
			}
		}

		private void defineAccountServicesColumns()
		{
			// BeginUpdate and EndUpdate bracket the rebuild, so all columns are replaced in one
			// pass.
			dataGrid_BetterConfiguration_Services.BeginUpdate();
			dataGrid_BetterConfiguration_Services.Columns.Clear();

			// Column 0 is the check box bound to Checked, and
			// dataGrid_BetterConfiguration_CellClicked relies on it being index 0.
			DataGridColumn col = new DataGridColumn("", 32)
			{
				EditMode = EditModeType.OneClick,
				Image = MultiResImageResources.TickGray.GetSuitableImageForSize(MailClient.Common.UI.ScaleUtils.Scale(this, new Size(16, 16)), false).EnsureNotNull(),
				DisplayMode = DataGridColumn.DisplayModeType.ImageAndBindingValue,
				HorizontalAlign = HorizontalAlignment.Center,
				ContentHorizontalAlign = HorizontalAlignment.Center,
				ContentVerticalAlign = VerticalAlignment.Center
			};
			col.SetBindingCheckBox("Checked", null);
			col.UseFixedWidth = true;
			dataGrid_BetterConfiguration_Services.Columns.Add(col);

			// The name serviceimage is what DataGrid_BetterConfiguration_Services_CellNeedImage
			// matches to supply the service icon.
			col = new DataGridColumn("serviceimage", string.Empty, 32);
			col.UseFixedWidth = true;
			col.ContentHorizontalAlign = HorizontalAlignment.Center;
			col.ContentVerticalAlign = VerticalAlignment.Center;
			col.EditMode = EditModeType.OneClick;
			col.UseBindingImages = true;
			dataGrid_BetterConfiguration_Services.Columns.Add(col);

			// The third column shows each service's DisplayName.
			col = new DataGridColumn("", 50);
			col.EditMode = EditModeType.OneClick;
			col.Binding = nameof(UIServiceItem.DisplayName);
			dataGrid_BetterConfiguration_Services.Columns.Add(col);

			dataGrid_BetterConfiguration_Services.EndUpdate();
		}

		private void DataGrid_BetterConfiguration_Services_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
		{
			if (e.Column?.Name == "serviceimage")
			{
				if (e.BoundObject is UIServiceItem uiService)
				{
					// The icon is scaled to 16x16 for this form's DPI, and the variant is chosen
					// by whether the grid's back colour is dark.
					e.Value = uiService.ServiceImage?
						.GetSuitableImageForSize(MailClient.Common.UI.ScaleUtils.Scale(this, new Size(16, 16)),
							dataGrid_BetterConfiguration_Services.BackColor.IsDarkColor());
				}
			}
		}

		private void dataGrid_BetterConfiguration_CellClicked(object sender, DataGridCellClickedEventArgs e)
		{
			// A click in the check box column toggles the row and sets
			// accountServices_selectionChanged, so the double-click that follows does not toggle
			// it back. Clicks in any other column clear the flag.
			if (e.Column.EnsureNotNull().Index == 0)
			{
				if (dataGrid_BetterConfiguration_Services.DataSource.EnsureNotNull()[e.RowIndex] is UIServiceItem serviceItem)
				{
					serviceItem.Checked = !serviceItem.Checked;
				}
				dataGrid_BetterConfiguration_Services.Invalidate();
				accountServices_selectionChanged = true;
			}
			else
			{
				accountServices_selectionChanged = false;
			}
		}

		private void dataGrid_BetterConfiguration_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
		{
			// Toggles only when the preceding click was outside the check box column, so a
			// double-click on the check box counts as a single toggle.
			if (!accountServices_selectionChanged)
			{
				if (dataGrid_BetterConfiguration_Services.DataSource.EnsureNotNull()[e.RowIndex] is UIServiceItem serviceItem)
				{
					serviceItem.Checked = !serviceItem.Checked;
				}
				dataGrid_BetterConfiguration_Services.Invalidate();
			}
		}

		private void dataGrid_BetterConfiguration_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// Space flips each selected row separately, so a mixed selection swaps every row
				// to its opposite state.
				foreach (UIServiceItem serviceItem in dataGrid_BetterConfiguration_Services.SelectedItems)
				{
					serviceItem.Checked = !serviceItem.Checked;
				}
				dataGrid_BetterConfiguration_Services.Invalidate();
			}
		}

		private void wizardOutlookExpressPage1_CloseFromBack(object sender, PageEventArgs e)
		{
			// Going back to the first page clears the folder importer, the account importer and
			// the account list, so the next action starts without leftovers.
			e.Page = wizardImportInitial;
			folderImporter = null;
			accountImporter = null;
			uiImportAccounts = null;
		}
	}
}

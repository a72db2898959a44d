/*
 * Runs the migration part of the first-run wizard and its Exchange page.
 * migrationWizardPage_CloseFromNext picks a source from the focused item's Tag, creates
 * accountImporter and fills uiImportAccounts and the accounts grid.
 * accountsMigrationWizardPage_CloseFromNext collects the chosen accounts that have a better
 * configuration to offer into importAccountBetterConfigurations. The better-configuration page
 * steps through that list, with displayedBetterConfigurationForAccount as its cursor.
 * startMigration then adds the accounts, queues their importers in importerJob and runs the job in
 * a modal progress dialog. The Exchange page builds a mail configuration with a bound Exchange
 * configuration from a typed server address, or falls back to autodiscover.
 */
using MailClient.Accounts;
using MailClient.Abstractions;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Collections;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Dictionaries;
using MailClient.Import;
using MailClient.Import.Thunderbird;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.ZaltaVex;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlButtons;
using static MailClient.MultiResImageResources;
using MailClient.UI.Controls;
using MailClient.UI.Wizard;
using MailClient.Common.UI;
using MailClient.Import.Version6;
using MailClient.Utils;

namespace MailClient.UI.Forms;

public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
{
	/// <summary>
	/// Rebuilds the accounts grid from uiImportAccounts, so that list must already be assigned. The
	/// grid gets a checkbox column bound to Import, a name column, and one image column for each
	/// data kind that at least one account imports.
	/// </summary>
	private void defineMigrationDataGridColumns()
	{
		// Column changes sit between BeginUpdate and EndUpdate. Images are set afterwards by
		// setMigrationDataGridImages, which finds the optional columns by the names given here.
		controlDataGrid_Migration_Accounts.BeginUpdate();

		controlDataGrid_Migration_Accounts.Columns.Clear();

		// The checkbox column has an empty header and a fixed width of 25. Because it is always in
		// inline edit mode, a click toggles Import directly.
		DataGridColumn column = new DataGridColumn(string.Empty, 25);
		column.SetBindingCheckBox(nameof(UIImportAccount.Import), null);
		column.UseFixedWidth = true;
		column.HorizontalAlign = column.ContentHorizontalAlign = HorizontalAlignment.Center;
		column.ContentVerticalAlign = VerticalAlignment.Center;
		column.EditMode = EditModeType.Always;
		column.EditStyle = EditStyleType.Inline;

		controlDataGrid_Migration_Accounts.Columns.Add(column);

		column = new DataGridColumn(Resources.Importers.Importers_base.AccountName, 90);
		column.Binding = nameof(UIImportAccount.AccountName);
		controlDataGrid_Migration_Accounts.Columns.Add(column);

		// Example: with two accounts where only one has ImportMails and neither imports calendars
		// or contacts, the grid ends up with three columns: checkbox, name and messages.
		if (uiImportAccounts.Any(a => a.ImportMails))
		{
			// The name "messages" must match the case in setMigrationDataGridImages, or the column
			// gets no images.
			column = new DataGridColumn("messages", Resources.UI.Forms.Messages, 25);
			column.DisplayMode = DataGridColumn.DisplayModeType.ImageOnly;
			column.UseFixedWidth = true;
			column.HorizontalAlign = column.ContentHorizontalAlign = HorizontalAlignment.Center;
			column.ContentVerticalAlign = VerticalAlignment.Center;
			column.EditMode = EditModeType.Always;
			column.EditStyle = EditStyleType.Inline;

			controlDataGrid_Migration_Accounts.Columns.Add(column);
		}

		if (uiImportAccounts.Any(a => a.ImportCalendars))
		{
			column = new DataGridColumn("calendar", Resources.UI.Forms.Calendar, 25);
			column.DisplayMode = DataGridColumn.DisplayModeType.ImageOnly;
			column.UseFixedWidth = true;
			column.HorizontalAlign = column.ContentHorizontalAlign = HorizontalAlignment.Center;
			column.ContentVerticalAlign = VerticalAlignment.Center;
			column.EditMode = EditModeType.Always;
			column.EditStyle = EditStyleType.Inline;

			controlDataGrid_Migration_Accounts.Columns.Add(column);
		}

		if (uiImportAccounts.Any(a => a.ImportContacts))
		{
			column = new DataGridColumn("contacts", Resources.UI.Forms.Contacts, 25);
			column.DisplayMode = DataGridColumn.DisplayModeType.ImageOnly;
			column.UseFixedWidth = true;
			column.HorizontalAlign = column.ContentHorizontalAlign = HorizontalAlignment.Center;
			column.ContentVerticalAlign = VerticalAlignment.Center;
			column.EditMode = EditModeType.Always;
			column.EditStyle = EditStyleType.Inline;

			controlDataGrid_Migration_Accounts.Columns.Add(column);
		}

		controlDataGrid_Migration_Accounts.EndUpdate();

		setMigrationDataGridImages();
	}

	/// <summary>
	/// Picks 16x16 images scaled to the form's DPI, choosing the variant for a dark or light grid
	/// background. Each optional column gets a header image and a row image bound to its bool
	/// property on UIImportAccount. Columns with any other name are left as they are.
	/// </summary>
	private void setMigrationDataGridImages()
	{
		Size size = ScaleUtils.Scale(this, new Size(16, 16));
		bool isDarkBackColor = controlDataGrid_Migration_Accounts.BackColor.IsDarkColor();

		foreach (DataGridColumn column in controlDataGrid_Migration_Accounts.Columns)
		{
			switch (column.Name)
			{
				case "messages":
					column.Image = MailClient.MultiResImageResources.Mail.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull();
					column.SetBindingImage(nameof(UIImportAccount.ImportMails), MailClient.MultiResImageResources.Mail.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull());
					break;
				case "calendar":
					column.Image = MailClient.MultiResImageResources.Month.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull();
					column.SetBindingImage(nameof(UIImportAccount.ImportCalendars),
						MailClient.MultiResImageResources.Month.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull());
					break;
				case "contacts":
					column.Image = UserOutline.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull();
					column.SetBindingImage(nameof(UIImportAccount.ImportContacts),
						UserOutline.GetSuitableImageForSize(size, isDarkBackColor).EnsureNotNull());
					break;
			}
		}
	}

	/// <summary>
	/// When uiImportAccounts is null, no new job is built and any importerJob the caller prepared
	/// is run as it is, as the version6 path does. Otherwise a fresh job replaces importerJob and
	/// is filled from every account whose Import is set.
	/// </summary>
	private void startMigration()
	{
		if (uiImportAccounts is not null)
		{
			importerJob = new ImporterJob(Resources.UI_base.Import);

			foreach (UIImportAccount account in uiImportAccounts.Where(a => a.Import))
			{
				IAccountWithFolder? addedAccount = null;
				IAccountConfiguration? accountConfiguration = account.GetAccountConfiguration();

				if (accountConfiguration is not null)
				{
					string flags = "wizardInitial";
					// Each account is registered through AccountManager before its importers are
					// queued, so that the cached importers have a real account to write into.
					addedAccount = Program.AccountManager.Add(accountConfiguration, flags) as IAccountWithFolder;
				}

				// The fallback mail account is used when the account has no configuration or when
				// Add returns something that is not an IAccountWithFolder.
				IAccountWithFolder syncAccount = addedAccount ?? Program.AccountManager.FallbackMailAccount;
				DesktopUIImportTarget cacheTarget = new DesktopUIImportTarget(new ImportTargetAccount(syncAccount));

				foreach (Importer importer in account.GetCachedImporters())
				{
					importerJob.Add(importer, cacheTarget);
				}

				// Search importers go to a search-folder target rather than to the account, while
				// rule importers below share cacheTarget with the cached importers.
				ImportTargetSearchFolder searchTarget = new ImportTargetSearchFolder();

				foreach (Importer importer in account.GetSearchImporters())
				{
					importerJob.Add(importer, searchTarget);
				}

				if (check_Migration_ImportRules.Checked)
				{
					foreach (Importer importer in account.GetRulesImporters())
					{
						importerJob.Add(importer, cacheTarget);
					}
				}
			}

			// importSettings is a nullable flag. True means the choice was captured on the
			// accounts page before the better-configuration pages. Otherwise the current state of
			// the visible checkbox decides. Settings importers are added once per job, not once
			// per account.
			if (importSettings == true || (check_Migration_ImportSettings.Visible && check_Migration_ImportSettings.Checked))
			{
				foreach (Importer importer in accountImporter.GetSettingsImporters())
				{
					importerJob.Add(importer, ImportTarget.Null);
				}
			}
		}

		if (importerJob is not null)
		{
			// ShowDialog blocks until the dialog closes, and the using block disposes the form
			// afterwards.
			using (formProgress form = new formProgress(importerJob.Name, importerJob.ImportDataWorker, false))
			{
				form.ShowDialog();
			}
		}
	}

	/// <summary>
	/// Chooses the migration source from the focused item's Tag. Setting e.Page to
	/// migrationWizardPage keeps the wizard on this page, for example when nothing is focused or
	/// the user cancels while a mail program is still running.
	/// </summary>
	private void migrationWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		defineAccountServicesColumns();

		string? selected = controlMigrationList.FocusedItem?.Tag as string;

		if (selected is null)
		{
			e.Page = migrationWizardPage;
			return;
		}

		switch (selected)
		{
			default:
				break;
			case "skip":
				setWizardPages("accountType");
				return;
			// The version6 source has no account selection step. It runs a single importer against
			// ImportTarget.Null at once, disposes the importer and closes the wizard.
			case "version6":

				Version6Importer version6Importer = new Version6Importer(Program.MailClassifier);
				importerJob = new ImporterJob(Resources.UI_base.Import, version6Importer, ImportTarget.Null);

				accountType = AccountType.Migration;

				startMigration();

				version6Importer.Dispose();

				Close();

				return;
			case "outlook":
				accountImporter = new OutlookImporter(new PstMessageBoxService());
				check_Migration_ImportRules.Visible = true;
				check_Migration_ImportSettings.Visible = true;
				break;
			case "thunderbird":
				// The check is repeated after every Retry. Any other answer leaves the wizard on
				// this page without creating an importer.
				while (ThunderbirdImporter.IsThunderbirdRunning())
				{
					DialogResult result = MailClient.Common.UI.MessageBox.Show(
						string.Format(Resources.Importers.Thunderbird.ThunderbirdIsRunning, Application.ProductName),
						Resources.Importers.Thunderbird.ThunderbirdIsRunningTitle,
						MessageBoxButtons.RetryCancel);

					if (result != System.Windows.Forms.DialogResult.Retry)
					{
						e.Page = migrationWizardPage;
						return;
					}
				}

				accountImporter = ThunderbirdImporter.CreateThunderbird();
				check_Migration_ImportRules.Visible = true;
				check_Migration_ImportSettings.Visible = false;
				break;

			case "postbox":
				while (ThunderbirdImporter.IsPostboxRunning())
				{
					// The Thunderbird texts are reused for Postbox by replacing the product name
					// in the caption and the message.
					string caption = Resources.Importers.Thunderbird.ThunderbirdIsRunningTitle.Replace("Thunderbird", "Postbox");
					DialogResult result = MailClient.Common.UI.MessageBox.Show(
						string.Format(Resources.Importers.Thunderbird.ThunderbirdIsRunning, Application.ProductName).Replace("Thunderbird", "Postbox"),
						caption,
						MessageBoxButtons.RetryCancel);

					if (result != System.Windows.Forms.DialogResult.Retry)
					{
						e.Page = migrationWizardPage;
						return;
					}
				}

				accountImporter = ThunderbirdImporter.CreatePostbox();
				check_Migration_ImportRules.Visible = true;
				check_Migration_ImportSettings.Visible = true;
				break;
		}

		if (selected != "skip")
		{
			setWizardPages("accountsMigration");
		}

		// FocusedItem cannot be null here, because the null Tag case has already returned above.
		ControlItemCardsWithImage.ImageWithTag item = controlMigrationList.FocusedItem!;

		accountsMigrationWizardPage.Caption = string.Format(
			Resources.UI.Forms.MigrateFrom, item.Text);

		// Wraps each importer account in a UIImportAccount. startMigration and the accounts page
		// share this list.
		uiImportAccounts = accountImporter.Accounts.Select(a => new UIImportAccount(a)).ToList();

		accountType = AccountType.Migration;

		defineMigrationDataGridColumns();

		// Rows are grouped only when the accounts come from more than one ProfileName. Example:
		// three accounts in two profiles are grouped, while three accounts in one profile show as
		// a flat list.
		if (uiImportAccounts.GroupBy(a => a.ProfileName).Count() > 1)
		{
			controlDataGrid_Migration_Accounts.GroupBinding = nameof(UIImportAccount.ProfileName);
			controlDataGrid_Migration_Accounts.HandleGroupsAutomatically = true;
			controlDataGrid_Migration_Accounts.UseGroups = true;
		}
		else
		{
			controlDataGrid_Migration_Accounts.UseGroups = false;
		}

		controlDataGrid_Migration_Accounts.SetDataSource(new BindableList<UIImportAccount>(uiImportAccounts));
	}

	/// <summary>
	/// Rebuilds importAccountBetterConfigurations from scratch on every Next, so going back and
	/// forward again does not add duplicates. Only accounts whose Import is set are considered.
	/// </summary>
	private void accountsMigrationWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		importAccountBetterConfigurations.Clear();

		foreach (UIImportAccount account in uiImportAccounts)
		{
			if (!account.Import)
			{
				continue;
			}

			// If the account already carries a better configuration it is reused. Otherwise one is
			// created asynchronously while a long-operation indicator is shown. A null result
			// means there is nothing to offer, and the account is skipped.
			if (account.ImportAccount is not BetterConfigurationImportAccount configuration)
			{
				configuration = Program.LongOperationService.AwaitTaskAsLongOperation(
					Resources.UI.Controls_base.Account,
					BetterConfigurationImportAccount.TryCreateAsync(account.ImportAccount));
			}

			if (configuration is null)
			{
				continue;
			}

			// Skips the account when it offers no choice: no POP3-to-IMAP switch, supported data
			// that is none or the same as the original, and no OAuth. Any one of these offers
			// sends it to the better-configuration pages.
			if (!configuration.CanChangeFromPop3ToImap
				&& (configuration.SupportedData == MailClient.AccountType.None
					|| configuration.SupportedData == account.ImportAccount.SupportedData)
				&& !configuration.IsOAuth)
			{
				continue;
			}

			importAccountBetterConfigurations.Add(configuration);
			// The wrapper now carries the better configuration in place of the original import
			// account.
			account.ImportAccount = configuration;
		}

		// With no configurations to review, this page becomes the finish page and the migration
		// starts at once.
		accountsMigrationWizardPage.IsFinishPage = importAccountBetterConfigurations.Count == 0;

		if (importAccountBetterConfigurations.Count > 0)
		{
			// The settings choice is stored here because the checkbox is not on the pages that
			// follow. Going back to this page resets it to null.
			importSettings = check_Migration_ImportSettings.Visible && check_Migration_ImportSettings.Checked;

			setWizardPages("betterConfiguration");
			displayedBetterConfigurationForAccount = importAccountBetterConfigurations[0];
		}
		else
		{
			startMigration();
		}
	}

	/// <summary>
	/// Space toggles Import on every selected row. Invalidate repaints the grid so that the new
	/// checkbox states show.
	/// </summary>
	private void controlDataGrid_OutlookMigration_Accounts_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Space)
		{
			foreach (UIImportAccount selected in controlDataGrid_Migration_Accounts.SelectedItems)
			{
				selected.Import = !selected.Import;
			}

			controlDataGrid_Migration_Accounts.Invalidate();
		}
	}

	private void controlMigrationList_ItemDoubleClicked(object sender, EventArgs e)
	{
		wizard.Next();
	}

	private void betterConfigurationWizardPage_ShowFromNext(object? sender, EventArgs e)
	{
		fillBetterConfigurationPage();
	}

	/// <summary>
	/// Fills the page from displayedBetterConfigurationForAccount and does nothing when that cursor
	/// is null. It also resets the click flag used by the double-click handler.
	/// </summary>
	private void fillBetterConfigurationPage()
	{
		if (displayedBetterConfigurationForAccount is null)
		{
			return;
		}

		accountServices_selectionChanged = false;

		group_BetterConfiguration_PopImap.Visible = displayedBetterConfigurationForAccount.CanChangeFromPop3ToImap;
		radio_BetterConfiguration_Imap.Checked = displayedBetterConfigurationForAccount.ChangeFromPop3ToImap;

		IBindableList<UIServiceItem> serviceItems = new BindableList<UIServiceItem>();

		// A service row is offered only when its flag is set in EnabledServices, in the order
		// contacts, calendars, quota. If none is set, the services grid and its label are hidden.
		if ((displayedBetterConfigurationForAccount.EnabledServices & MailClient.AccountType.Contacts) > MailClient.AccountType.None)
		{
			serviceItems.Add(new UIServiceItem(dataGrid_BetterConfiguration_Services, MailClient.AccountType.Contacts));
		}

		if ((displayedBetterConfigurationForAccount.EnabledServices & MailClient.AccountType.Calendars) > MailClient.AccountType.None)
		{
			serviceItems.Add(new UIServiceItem(dataGrid_BetterConfiguration_Services, MailClient.AccountType.Calendars));
		}

		if ((displayedBetterConfigurationForAccount.EnabledServices & MailClient.AccountType.Quota) > MailClient.AccountType.None)
		{
			serviceItems.Add(new UIServiceItem(dataGrid_BetterConfiguration_Services, MailClient.AccountType.Quota));
		}

		dataGrid_BetterConfiguration_Services.Visible = label_BetterConfiguration_Services.Visible = serviceItems.Count > 0;
		dataGrid_BetterConfiguration_Services.SetDataSource(serviceItems);

		label_BetterConfiguration_Description.Text = string.Format(
			Resources.UI.Forms.ABetterConfiguration,
			displayedBetterConfigurationForAccount.AccountName);

		label_BetterConfiguration_Services.Text = string.Format(
			Resources.UI.Forms.AvailableServicesFor,
			displayedBetterConfigurationForAccount.AccountName);

		// Comparing with Last() makes the page for the final configuration the finish page.
		betterConfigurationWizardPage.IsFinishPage = importAccountBetterConfigurations.Last() == displayedBetterConfigurationForAccount;
	}

	/// <summary>
	/// Back moves the cursor to the previous configuration and stays on this page. From the first
	/// one, or when the cursor is not in the list, it returns to the accounts page and clears
	/// importSettings and the cursor.
	/// </summary>
	private void betterConfigurationWizardPage_CloseFromBack(object? sender, PageEventArgs e)
	{
		int index = displayedBetterConfigurationForAccount is not null ?
			importAccountBetterConfigurations.IndexOf(displayedBetterConfigurationForAccount) : -1;

		if (index > 0 && index < importAccountBetterConfigurations.Count)
		{
			displayedBetterConfigurationForAccount = importAccountBetterConfigurations[index - 1];

			e.Page = betterConfigurationWizardPage;

			fillBetterConfigurationPage();
		}
		else
		{
			importSettings = null;
			displayedBetterConfigurationForAccount = null;

			e.Page = accountsMigrationWizardPage;
		}
	}

	private void betterConfigurationWizardPage_CloseFromNext(object sender, PageEventArgs e)
	{
		// EnabledServices is rebuilt from Mail alone plus each checked row. Example: with Contacts
		// and Quota checked the result is Mail, Contacts and Quota, and an unchecked Calendars row
		// is dropped.
		displayedBetterConfigurationForAccount!.EnabledServices = MailClient.AccountType.Mail;

		foreach (UIServiceItem item in dataGrid_BetterConfiguration_Services.DataSource ?? Array.Empty<UIServiceItem>())
		{
			if (item.Checked)
			{
				displayedBetterConfigurationForAccount.EnabledServices |= item.AccountType;
			}
		}

		// The POP3-to-IMAP choice is saved only when the configuration allows the switch, which is
		// also when its group is shown.
		if (displayedBetterConfigurationForAccount.CanChangeFromPop3ToImap)
		{
			displayedBetterConfigurationForAccount.ChangeFromPop3ToImap = radio_BetterConfiguration_Imap.Checked;
		}

		int index = importAccountBetterConfigurations.IndexOf(displayedBetterConfigurationForAccount);

		// Next advances to the following configuration on the same page. After the last one, or
		// when the cursor is not found (index -1), the cursor is cleared and the migration starts.
		if (index < importAccountBetterConfigurations.Count - 1 && index >= 0)
		{
			displayedBetterConfigurationForAccount = importAccountBetterConfigurations[index + 1];

			e.Page = betterConfigurationWizardPage;

			fillBetterConfigurationPage();
		}
		else
		{
			displayedBetterConfigurationForAccount = null;

			startMigration();
		}
	}

	/// <summary>
	/// Builds three columns: a checkbox bound to Checked, a service image column and a display name
	/// column. The image column uses binding images, so its values come from the CellNeedImage
	/// handler. The name "service" is what setServicesDataGridImages looks for.
	/// </summary>
	private void defineAccountServicesColumns()
	{
		dataGrid_BetterConfiguration_Services.BeginUpdate();

		dataGrid_BetterConfiguration_Services.Columns.Clear();

		DataGridColumn column = new DataGridColumn("service", string.Empty, OAUTH_ICON_SIZE);
		column.EditMode = EditModeType.Never;
		column.DisplayMode = DataGridColumn.DisplayModeType.ImageOnly;
		column.HorizontalAlign = column.ContentHorizontalAlign = HorizontalAlignment.Center;
		column.ContentVerticalAlign = VerticalAlignment.Center;
		column.SetBindingCheckBox(nameof(UIServiceItem.Checked), null);
		column.UseFixedWidth = true;
		dataGrid_BetterConfiguration_Services.Columns.Add(column);

		column = new DataGridColumn("serviceImage", string.Empty, OAUTH_ICON_SIZE);
		column.UseFixedWidth = true;
		column.ContentHorizontalAlign = HorizontalAlignment.Center;
		column.ContentVerticalAlign = VerticalAlignment.Center;
		column.EditMode = EditModeType.Never;
		column.DisplayMode = DataGridColumn.DisplayModeType.ImageOnly;
		column.UseBindingImages = true;
		dataGrid_BetterConfiguration_Services.Columns.Add(column);

		column = new DataGridColumn(string.Empty, 50);
		column.EditMode = EditModeType.Never;
		column.Binding = nameof(UIServiceItem.DisplayName);
		dataGrid_BetterConfiguration_Services.Columns.Add(column);

		dataGrid_BetterConfiguration_Services.EndUpdate();
	}

	private void setServicesDataGridImages()
	{
		foreach (DataGridColumn column in dataGrid_BetterConfiguration_Services.Columns)
		{
			if (column.Name == "service")
			{
				// Only the checkbox column gets a header image, using the light-background
				// variant.
				column.Image = TickGray.GetSuitableImageForSize(ScaleUtils.Scale(this, new Size(16, 16)), false).EnsureNotNull();
			}
		}
	}

	/// <summary>
	/// A click toggles a row only in the checkbox column at index 0. The flag it sets tells the
	/// double-click handler that this click already toggled the row.
	/// </summary>
	private void dataGrid_BetterConfiguration_CellClicked(object sender, DataGridCellClickedEventArgs e)
	{
		if (e.Column.Index == 0)
		{
			if (dataGrid_BetterConfiguration_Services.DataSource.EnsureNotNull()[e.RowIndex] is UIServiceItem item)
			{
				item.Checked = !item.Checked;
			}

			dataGrid_BetterConfiguration_Services.Invalidate();
			accountServices_selectionChanged = true;
		}
		else
		{
			accountServices_selectionChanged = false;
		}
	}

	/// <summary>
	/// A double-click toggles the row only when the last click was outside the checkbox column.
	/// This keeps checkbox clicks from being toggled again by this handler.
	/// </summary>
	private void dataGrid_BetterConfiguration_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
	{
		if (!accountServices_selectionChanged)
		{
			if (dataGrid_BetterConfiguration_Services.DataSource.EnsureNotNull()[e.RowIndex] is UIServiceItem item)
			{
				item.Checked = !item.Checked;
			}

			dataGrid_BetterConfiguration_Services.Invalidate();
		}
	}

	/// <summary>
	/// Space toggles Checked on every selected service row, the same way as on the accounts grid.
	/// </summary>
	private void dataGrid_BetterConfiguration_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Space)
		{
			foreach (UIServiceItem item in dataGrid_BetterConfiguration_Services.SelectedItems)
			{
				item.Checked = !item.Checked;
			}

			dataGrid_BetterConfiguration_Services.Invalidate();
		}
	}

	/// <summary>
	/// Supplies the row image for the serviceImage column, scaled to 16x16 and chosen for the
	/// grid's background. A row without a ServiceImage gets a null value.
	/// </summary>
	private void DataGrid_BetterConfiguration_Services_CellNeedImage(object sender, DataGridCellNeedValueEventArgs e)
	{
		if (e.Column?.Name == "serviceImage"
			&& e.BoundObject is UIServiceItem serviceItem)
		{
			e.Value = serviceItem.ServiceImage?.GetSuitableImageForSize(
				ScaleUtils.Scale(this, new Size(16, 16)), dataGrid_BetterConfiguration_Services.BackColor.IsDarkColor());
		}
	}

	/// <summary>
	/// This is an async void handler, so e.Page must be set before the first await. The handler
	/// returns to the wizard at that point, and the wizard reads the target page then.
	/// </summary>
	private async void exchangeWizardPage_CloseFromNext(object? sender, PageEventArgs e)
	{
		if (text_Exchange_Server.Visible && !string.IsNullOrEmpty(text_Exchange_Server.Text))
		{
			string serverURL = text_Exchange_Server.Text;

			if (!serverURL.StartsWith("https://")
				&& !serverURL.StartsWith("http://"))
			{
				serverURL = "https://" + serverURL;
			}

			if (Uri.TryCreate(serverURL, UriKind.Absolute, out Uri? ewsUri))
			{
				if (ewsUri.PathAndQuery == "/owa"
					|| ewsUri.PathAndQuery == "/")
				{
					ewsUri = new Uri(ewsUri, "/EWS/Exchange.asmx");
				}

				// These fields keep the typed identity and password for the wizard's later steps.
				// The password is wrapped with Sensitive.From.
				accountID = text_Exchange_Email.Text.Trim();
				userName = text_Exchange_Username.Text.Trim();
				password = Sensitive.From(text_Exchange_Password.Text);

				// The Exchange configuration uses the email address as its credential with no
				// secret and saveSecret off. The typed username and password go only to the mail
				// configuration's credentials below.
				ExchangeAccountConfiguration exchangeConfiguration =
					new ExchangeAccountConfiguration(
					text_Exchange_Email.Text.Trim(),
					new CredentialsConfiguration(
						SecretType.Password,
						text_Exchange_Email.Text.Trim(),
						Sensitive<string>.None,
						saveSecret: false,
						allowIntegratedWindowsAuthentication: false),
					true,
					ewsUri.OriginalString)
				{
					AccountCredentialsModel = CredentialsModelTypes.Exchange
				};

				MailAccountConfiguration mailConfiguration =
					new MailAccountConfiguration(
					text_Exchange_Email.Text.Trim(),
					string.Empty,
					text_Exchange_Email.Text.Trim(),
					AuthenticationSource.Outlook,
					new CredentialsConfiguration(
						SecretType.Password,
						text_Exchange_Username.Text.Trim(),
						password, true),
					true,
					true);

				// The Exchange configuration is nested in the mail configuration and bound to it
				// by its ConfigurationUID.
				mailConfiguration.AccountConfigurations.Add(exchangeConfiguration);

				exchangeConfiguration.BindingConfigurationUID = mailConfiguration.ConfigurationUID;

				newAccountConfiguration = mailConfiguration;
				e.Page = accountDetailsWizardPage;
			}
			else
			{
				// An address that does not form an absolute URI keeps the wizard on this page and
				// shows a warning.
				e.Page = exchangeWizardPage;
				MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PleaseEnterValidURL, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		else
		{
			// When no server is shown or entered, the wizard stays on this page while autodiscover
			// runs.
			e.Page = exchangeWizardPage;
			await TryStartAutodiscoverAsync();
		}
	}

	/// <summary>
	/// Resets the page to its autodiscover state. With text_Exchange_Server hidden,
	/// exchangeWizardPage_CloseFromNext takes the autodiscover branch.
	/// </summary>
	private void exchangeWizardPage_ShowFromNext(object? sender, EventArgs e)
	{
		label_Exchange_ServerProblem.Visible = false;
		text_Exchange_Server.Visible = false;
		label_ExchangeServer.Visible = false;
		label_Exchange_Autodiscover.Text = string.Empty;
		linkLabel_Exchange_AdvancedSettings.Visible = true;
		tableLayoutPanelEx8.Visible = false;
		controlButtonAutodiscover.Visible = false;
	}
}

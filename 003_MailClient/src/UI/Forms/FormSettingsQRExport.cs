/*
 * Builds a settings-export dialog on top of FormQRExport by filling panelOptions with checkboxes,
 * one per kind of data. Passwords and avatars depend on accounts, and private keys depend on
 * certificates: unchecking a parent unchecks and disables its children. The export button is
 * recomputed on every check change so it is enabled only while some visible option is checked.
 * GetExporter later reads the final checkbox states and turns them into a SettingsExport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Exporters.Settings;
using MailClient.Settings;

namespace MailClient.UI.Forms;

/// <summary>
/// Form for exporting the settings to a file and/or to QR code.
/// </summary>
public class FormSettingsQRExport : FormQRExport
{
	/// <summary>
	/// Option to include/exclude settings.
	/// </summary>
	private readonly ControlCheckBox checkIncludeSettings = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeSettingsOption, Checked = true};

	/// <summary>
	/// Option to include/exclude accounts.
	/// </summary>
	private readonly ControlCheckBox checkIncludeAccounts = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeAccountsOption, Checked = true};

	/// <summary>
	/// Option to include/exclude account passwords.
	/// </summary>
	private readonly ControlCheckBox checkIncludeAccountPasswords = new ControlCheckBox {Margin = new Padding(25, 5, 3, 5), Text = Resources.UI.QRCodeExport.Account_IncludePasswordsOption, Checked = true};

	/// <summary>
	/// Option to include/exclude profile avatars.
	/// </summary>
	private readonly ControlCheckBox checkIncludeAccountAvatars = new ControlCheckBox {Margin = new Padding(25, 5, 3, 5), Text = Resources.UI.QRCodeExport.Account_IncludeAvatarsOption, Checked = true};

	/// <summary>
	/// Option to include/exclude tags.
	/// </summary>
	private readonly ControlCheckBox checkIncludeTags = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeTagsOption};

	/// <summary>
	/// Option to include/exclude certificates.
	/// </summary>
	private readonly ControlCheckBox checkIncludeCertificates = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeCertificatesOption};

	/// <summary>
	/// Option to include/exclude private keys of certificates.
	/// </summary>
	private readonly ControlCheckBox checkIncludePrivateKeys = new ControlCheckBox {Margin = new Padding(25, 5, 3, 5), Text = Resources.UI.QRCodeExport.Settings_IncludePrivateKeysOption, Enabled = false};

	/// <summary>
	/// Option to include/exclude templates.
	/// </summary>
	private readonly ControlCheckBox checkIncludeTemplates = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeTemplatesOption, Checked = true};

	/// <summary>
	/// Option to include/exclude signatures.
	/// </summary>
	private readonly ControlCheckBox checkIncludeSignatures = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeSignaturesOption, Checked = true};

	/// <summary>
	/// Option to include/exclude quicktexts.
	/// </summary>
	private readonly ControlCheckBox checkIncludeQuicktexts = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeQuicktextsOption, Checked = true};

	/// <summary>
	/// Option to include/exclude search folders.
	/// </summary>
	private readonly ControlCheckBox checkIncludeSearchFolders = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeSearchFoldersOption, Checked = true};

	/// <summary>
	/// Option to include/exclude blacklist.
	/// </summary>
	private readonly ControlCheckBox checkIncludeBlacklist = new ControlCheckBox {Text = Resources.UI.QRCodeExport.Settings_IncludeBlacklistOption, Checked = true};

	/// <summary>
	/// Create new instance of <see cref="FormSettingsQRExport"/> class.
	/// </summary>
	public FormSettingsQRExport()
	{
		// Required to prevent getting garbage values in Design mode
		if (UIUtils.DesignMode)
		{
			// Field initializers have already created the checkboxes, but in design mode none are
			// added to the panel and no handlers are wired.
			return;
		}

		// Layout is paused while the twelve checkboxes are added and is resumed at the end of the
		// constructor.
		SuspendLayout();

		labelCaption.Text = Resources.UI.QRCodeExport.Settings_Title;
		labelDescription.Text = Resources.UI.QRCodeExport.Settings_Description;

		// This list is captured by the export-button handler below, so only checkboxes added
		// through AppendOption count toward enabling export.
		List<ControlCheckBox> checkboxes = [];

		// Adds a checkbox to both the list and the panel, so the calls below set the order in
		// which controls enter panelOptions.
		void AppendOption(ControlCheckBox ch) {
			checkboxes.Add(ch);
			panelOptions.Controls.Add(ch);
		}

		AppendOption(checkIncludeSettings);
		AppendOption(checkIncludeAccounts);
		AppendOption(checkIncludeAccountPasswords);
		AppendOption(checkIncludeAccountAvatars);
		AppendOption(checkIncludeTags);
		AppendOption(checkIncludeCertificates);
		AppendOption(checkIncludePrivateKeys);
		AppendOption(checkIncludeTemplates);
		AppendOption(checkIncludeSignatures);
		AppendOption(checkIncludeQuicktexts);
		AppendOption(checkIncludeSearchFolders);
		AppendOption(checkIncludeBlacklist);

		// These dependency handlers are subscribed before the shared handler. Unchecking a child
		// raises that child's own CheckedChanged, which re-runs the export-button check.
		checkIncludeCertificates.CheckedChanged += (s, e) => {
			checkIncludePrivateKeys.Enabled = checkIncludeCertificates.Checked;

			if (!checkIncludeCertificates.Checked)
			{
				// Unchecking certificates also clears private keys. Re-checking certificates only
				// re-enables the box and leaves it unchecked.
				checkIncludePrivateKeys.Checked = false;
			}
		};

		checkIncludeAccounts.CheckedChanged += (s, e) => {
			// A chained assignment: both child boxes get Enabled equal to accounts.Checked.
			checkIncludeAccountAvatars.Enabled = checkIncludeAccountPasswords.Enabled = checkIncludeAccounts.Checked;

			if (!checkIncludeAccounts.Checked)
			{
				// Children are cleared only when accounts is unchecked, so re-checking accounts
				// leaves passwords and avatars off until the user checks them again.
				checkIncludeAccountPasswords.Checked = false;
				checkIncludeAccountAvatars.Checked = false;
			}
		};

		EventHandler shareEnabledHandler = (s, e) => {
			// Hidden checkboxes are ignored. If every visible box is unchecked, export is disabled
			// even when a hidden one is checked.
			buttonExport.Enabled = checkboxes.Any(ch => ch.Checked && ch.Visible);
		};

		foreach (ControlCheckBox ch in checkboxes)
		{
			ch.CheckedChanged += shareEnabledHandler;
		}

		// Passing true applies the layout that was deferred while the controls were added.
		ResumeLayout(true);
	}

	/// <inheritdoc/>
	protected override SettingsExport GetExporter()
	{
		// Each flag copies a checkbox state. The passwords box also controls
		// IncludeOAuthRefreshToken. ExportSignaturesAndTemplates is Export when either box is
		// checked; for example, signatures on and templates off gives Export with IncludeTemplates
		// false. SearchFoldersTypes is always the same fixed set of six folder types, whatever the
		// user picks.
		return new SettingsExport {
			Encryption = Encryption.Export,
			ExportSettings = checkIncludeSettings.Checked,
			ExportAccounts = checkIncludeAccounts.Checked,

			IncludeAvatars = checkIncludeAccountAvatars.Checked,
			IncludeAccountPassword = checkIncludeAccountPasswords.Checked,
			IncludeOAuthRefreshToken = checkIncludeAccountPasswords.Checked,

			ExportTags = checkIncludeTags.Checked,

			ExportCertificates = checkIncludeCertificates.Checked ? ExportSet.Export : ExportSet.DontExport,
			ExportPrivateKeys = checkIncludePrivateKeys.Checked,

			ExportSignaturesAndTemplates = checkIncludeSignatures.Checked || checkIncludeTemplates.Checked ? ExportSet.Export : ExportSet.DontExport,
			IncludeSignatures = checkIncludeSignatures.Checked,
			IncludeTemplates = checkIncludeTemplates.Checked,

			ExportQuickTexts = checkIncludeQuicktexts.Checked,

			ExportSearchFolders = checkIncludeSearchFolders.Checked,
			SearchFoldersTypes = Storage.Application.FolderType.ArchiveFolder | Storage.Application.FolderType.SearchFolder | Storage.Application.FolderType.VirtualFolder | Storage.Application.FolderType.Pinned | Storage.Application.FolderType.Read | Storage.Application.FolderType.Unread,

			ExportBlacklist = checkIncludeBlacklist.Checked
		};
	}
}

/*
 * Lets the user choose which parts of the program's settings to write out, then writes them to an
 * XML file they pick. The constructor builds the checkboxes and the Cancel and Export buttons.
 * Export asks for a target file and copies the checkbox states onto a SettingsExport that writes
 * into the new file. On success the dialog closes with OK. IO, access and invalid-operation errors
 * are shown in a message box, and the dialog stays open for another try.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Exporters.Settings;
using MailClient.Settings;

namespace MailClient.UI.Forms;

/// <summary>
/// Exports the settings (accounts, signatures, tags, ...) into an XML file chosen by the user.
/// </summary>
public class wizardExport : Form
{
	private readonly CheckBox checkSettings;
	private readonly CheckBox checkAccounts;
	private readonly CheckBox checkPasswords;
	private readonly CheckBox checkSignatures;
	private readonly CheckBox checkTags;

	public wizardExport()
	{
		Text = "Export settings";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
		checkSettings = new CheckBox { Text = "Settings", Checked = true, AutoSize = true };
		checkAccounts = new CheckBox { Text = "Accounts", Checked = true, AutoSize = true };
		// The left margin of 20 indents this box under Accounts. It starts unchecked, so passwords
		// are left out unless asked for.
		checkPasswords = new CheckBox { Text = "Account passwords", AutoSize = true, Margin = new Padding(20, 3, 3, 3) };
		checkSignatures = new CheckBox { Text = "Signatures and templates", Checked = true, AutoSize = true };
		checkTags = new CheckBox { Text = "Tags", Checked = true, AutoSize = true };
		// Only the Enabled state follows Accounts; the box can stay checked while disabled, which
		// is why Export also tests checkAccounts.
		checkAccounts.CheckedChanged += (s, e) => checkPasswords.Enabled = checkAccounts.Checked;
		layout.Controls.AddRange(new Control[] { checkSettings, checkAccounts, checkPasswords, checkSignatures, checkTags });

		// With RightToLeft, Cancel, added first, sits at the right edge and Export to its left.
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var export = new Button { Text = "Export...", AutoSize = true };
		export.Click += (s, e) => Export();
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(export);
		layout.Controls.Add(buttons);
		Controls.Add(layout);
		CancelButton = cancel;
	}

	/// <summary>True where settings can be exported to a file (always: the export is part of the program).</summary>
	public static bool XmlExportAvailable => true;

	private void Export()
	{
		using var dialog = new SaveFileDialog { Filter = "XML files|*.xml", DefaultExt = "xml", FileName = "settings.xml" };
		// Cancelling the file dialog returns to the choices unchanged.
		if (dialog.ShowDialog(this) != DialogResult.OK)
			return;

		// Passwords and OAuth refresh tokens need both Accounts and passwords checked. The
		// signatures box drives three settings together.
		var exporter = new SettingsExport
		{
			ExportSettings = checkSettings.Checked,
			ExportAccounts = checkAccounts.Checked,
			IncludeAccountPassword = checkAccounts.Checked && checkPasswords.Checked,
			IncludeOAuthRefreshToken = checkAccounts.Checked && checkPasswords.Checked,
			ExportSignaturesAndTemplates = checkSignatures.Checked ? ExportSet.Export : ExportSet.DontExport,
			IncludeSignatures = checkSignatures.Checked,
			IncludeTemplates = checkSignatures.Checked,
			ExportTags = checkTags.Checked,
		};
		try
		{
			// The using block closes the stream before the dialog closes.
			using (var stream = File.Create(dialog.FileName))
				exporter.Export(stream);
			DialogResult = DialogResult.OK;
			Close();
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidOperationException)
		{
			// Other exception types are not caught here.
			MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}

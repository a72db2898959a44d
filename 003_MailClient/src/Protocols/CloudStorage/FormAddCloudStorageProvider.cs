/*
 * A modal dialog asks for the kind of cloud storage, its synchronized folder and, for some kinds,
 * a server; it only collects input and creates nothing. The constructor lays out a three-column
 * table. Each change of kind or of either text box calls UpdateState, which enables the server
 * field for the kinds in ServerProviders and enables OK only when the field that kind needs holds
 * text. The caller shows the dialog and, after OK, reads the three public controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Protocols.CloudStorage;

/// <summary>
/// Asks which cloud storage to add: its kind, its synchronized folder on this computer and, for
/// the server-based ones (Nextcloud, ownCloud, ZaltaVex FileSync), the server. The caller reads
/// the fields after OK; the kinds are listed in this order: Dropbox, Google Drive, Nextcloud,
/// OneDrive, ownCloud, ZaltaVex FileSync, Leitz Cloud, vBoxx Cloud.
/// </summary>
public class FormAddCloudStorageProvider : Form
{
	private static readonly string[] ProviderNames = { "Dropbox", "Google Drive", "Nextcloud", "OneDrive", "ownCloud", "ZaltaVex FileSync", "Leitz Cloud", "vBoxx Cloud" };
	/// <summary>
	/// Positions in ProviderNames of the kinds that ask for a server, so the two arrays must change
	/// together.
	/// </summary>
	private static readonly int[] ServerProviders = { 2, 4, 5 };

	public readonly ComboBox comboBoxProvider;
	public readonly TextBox textLocalPath;
	public readonly TextBox textServerHost;
	private readonly Button buttonBrowse;
	private readonly Button buttonOk;
	private readonly Label labelServerHost;

	public FormAddCloudStorageProvider()
	{
		Text = "Cloud Storage";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		Padding = new Padding(10);

		var table = new TableLayoutPanel { ColumnCount = 3, RowCount = 4, AutoSize = true, Dock = DockStyle.Fill };
		table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		// The middle column has a fixed width of 280 pixels, so the text boxes do not shrink to
		// fit their text.
		table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 280));
		table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		comboBoxProvider = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
		comboBoxProvider.Items.AddRange(ProviderNames);
		comboBoxProvider.SelectedIndexChanged += (s, e) => UpdateState();
		textLocalPath = new TextBox { Dock = DockStyle.Fill };
		textLocalPath.TextChanged += (s, e) => UpdateState();
		textServerHost = new TextBox { Dock = DockStyle.Fill };
		textServerHost.TextChanged += (s, e) => UpdateState();
		buttonBrowse = new Button { Text = "...", AutoSize = true };
		buttonBrowse.Click += ButtonBrowse_Click;
		labelServerHost = new Label { Text = "Server:", AutoSize = true, Anchor = AnchorStyles.Left };

		table.Controls.Add(new Label { Text = "Service:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		table.Controls.Add(comboBoxProvider, 1, 0);
		table.Controls.Add(new Label { Text = "Synchronized folder:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		table.Controls.Add(textLocalPath, 1, 1);
		table.Controls.Add(buttonBrowse, 2, 1);
		table.Controls.Add(labelServerHost, 0, 2);
		table.Controls.Add(textServerHost, 1, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		// With right-to-left flow the first control added sits at the right edge: Cancel goes
		// there and OK to its left.
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOk);
		table.Controls.Add(buttons, 0, 3);
		table.SetColumnSpan(buttons, 3);

		Controls.Add(table);
		// Enter and Escape trigger OK and Cancel.
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
		// Selecting the first kind raises SelectedIndexChanged, which already runs UpdateState.
		comboBoxProvider.SelectedIndex = 0;
		UpdateState();
	}

	private bool NeedsServer => ServerProviders.Contains(comboBoxProvider.SelectedIndex);

	private void UpdateState()
	{
		labelServerHost.Enabled = textServerHost.Enabled = NeedsServer;
		// For a server kind only the server text is required and the folder may stay empty; for
		// the other kinds the folder text is required. Null, empty and white space all count as
		// blank.
		buttonOk.Enabled = comboBoxProvider.SelectedIndex >= 0
			&& (NeedsServer ? !string.IsNullOrWhiteSpace(textServerHost.Text) : !string.IsNullOrWhiteSpace(textLocalPath.Text));
	}

	private void ButtonBrowse_Click(object? sender, EventArgs e)
	{
		// The browser starts at the typed path, and the text changes only on OK, which runs
		// UpdateState again.
		using var dialog = new FolderBrowserDialog { SelectedPath = textLocalPath.Text };
		if (dialog.ShowDialog(this) == DialogResult.OK)
			textLocalPath.Text = dialog.SelectedPath;
	}
}

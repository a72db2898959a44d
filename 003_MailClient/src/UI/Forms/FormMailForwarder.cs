/*
 * Loads and saves an account's forwarding settings on its server, asynchronously. With an account
 * given, OnShown loads it at once; otherwise the combo box lists the accounts that offer
 * forwarding, and choosing one sets the account field and reloads. The settings panel and OK stay
 * disabled while loading or saving, and LoadAsync drops a result when the account changed
 * meanwhile. One CancellationTokenSource, cancelled when the form closes and disposed with it,
 * supplies the token of every server call; a successful save closes the dialog with OK.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits the forwarding of an account's incoming messages on its server: on or off, the addresses
/// (one per line or separated by commas) and whether a copy stays in the account. Without an
/// account given, the user picks one of the accounts that offer it.
/// </summary>
public class FormMailForwarder : Form
{
	private readonly ComboBox comboAccounts;
	private readonly CheckBox checkEnabled;
	private readonly TextBox textAddresses;
	private readonly CheckBox checkKeepCopy;
	private readonly Label labelStatus;
	private readonly Button buttonOk;
	private readonly TableLayoutPanel settingsPanel;
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	/// <summary>
	/// Changed by the combo box; LoadAsync and SaveAsync copy it first, and LoadAsync compares the
	/// copy with it after awaiting.
	/// </summary>
	private IMailForwarderAccount account;

	public FormMailForwarder()
		: this(null)
	{
	}

	public FormMailForwarder(IMailForwarderAccount account)
	{
		this.account = account;

		Text = "Mail forwarding";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		MinimumSize = new Size(420, 340);
		Size = new Size(460, 380);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		// Shown only when no account was given, since the user must then pick one.
		comboAccounts = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, Visible = account == null };
		layout.Controls.Add(comboAccounts, 0, 0);

		// Disabled until LoadAsync has read the account's settings, so nothing is edited before
		// the server's values arrive.
		settingsPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Enabled = false };
		settingsPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		settingsPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		settingsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		settingsPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		checkEnabled = new CheckBox { Text = "Forward incoming messages", AutoSize = true };
		checkEnabled.CheckedChanged += (s, e) => UpdateEnabled();
		settingsPanel.Controls.Add(checkEnabled);
		settingsPanel.Controls.Add(new Label { Text = "Forward to (one address per line):", AutoSize = true });
		textAddresses = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true };
		settingsPanel.Controls.Add(textAddresses);
		checkKeepCopy = new CheckBox { Text = "Keep a copy of forwarded messages", AutoSize = true, Checked = true };
		settingsPanel.Controls.Add(checkKeepCopy);
		layout.Controls.Add(settingsPanel, 0, 1);

		var bottom = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		labelStatus = new Label { AutoSize = true, Anchor = AnchorStyles.Left, ForeColor = SystemColors.GrayText };
		bottom.Controls.Add(labelStatus, 0, 0);
		var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		// OK has no DialogResult: SaveAsync sets it only after the server call succeeds, which
		// closes the dialog.
		buttonOk = new Button { Text = "OK", AutoSize = true, MinimumSize = new Size(90, 0), Enabled = false };
		buttonOk.Click += async (s, e) => await SaveAsync();
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		bottom.Controls.Add(buttons, 1, 0);
		layout.Controls.Add(bottom, 0, 2);

		Controls.Add(layout);
		CancelButton = cancel;

		if (account == null)
		{
			foreach (var choice in SpecialSettingAccountPicker.GetChoices<IMailForwarderAccount>())
				comboAccounts.Items.Add(choice);
			comboAccounts.SelectedIndexChanged += async (s, e) =>
			{
				// A selection that is not a Choice yields a null account, which LoadAsync ignores.
				this.account = (comboAccounts.SelectedItem as SpecialSettingAccountPicker.Choice<IMailForwarderAccount>)?.SettingAccount;
				await LoadAsync();
			};
		}
	}

	protected override async void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Selecting index 0 raises SelectedIndexChanged, which loads the first account.
		if (account != null)
			await LoadAsync();
		else if (comboAccounts.Items.Count > 0)
			comboAccounts.SelectedIndex = 0;
		else
			labelStatus.Text = "None of your accounts supports mail forwarding.";
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		// Cancels any pending load or save; an OperationCanceledException from them is caught and
		// ignored.
		cancellation.Cancel();
		base.OnFormClosed(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			cancellation.Dispose();
		base.Dispose(disposing);
	}

	private async Task LoadAsync()
	{
		// Copied before awaiting, so a result for an account the user has since left can be
		// recognised and dropped.
		var current = account;
		if (current == null)
			return;
		settingsPanel.Enabled = false;
		buttonOk.Enabled = false;
		labelStatus.Text = "Loading…";
		try
		{
			var settings = await current.GetForwardingAsync(cancellation.Token) ?? new MailForwardingSettings();
			// After the await the form may be disposed or showing another account; either way
			// nothing is changed.
			if (IsDisposed || current != account)
				return;
			checkEnabled.Checked = settings.Enabled;
			textAddresses.Text = string.Join(Environment.NewLine, settings.ForwardTo ?? new List<string>());
			checkKeepCopy.Checked = settings.KeepCopy;
			settingsPanel.Enabled = true;
			buttonOk.Enabled = true;
			labelStatus.Text = string.Empty;
			// Called last so the address and keep-copy boxes follow the loaded Enabled state.
			UpdateEnabled();
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			// On a read error the panel and OK stay disabled; only the status label shows the
			// message.
			if (!IsDisposed)
				labelStatus.Text = "The forwarding could not be read: " + ex.Message;
		}
	}

	private void UpdateEnabled()
	{
		// The address and keep-copy boxes are editable only while forwarding is on; their contents
		// stay and are still saved.
		textAddresses.Enabled = checkKeepCopy.Enabled = checkEnabled.Checked;
	}

	private async Task SaveAsync()
	{
		var current = account;
		if (current == null)
			return;
		// Splits on line breaks, commas and semicolons, then trims and drops blanks, so a line of
		// only spaces gives no address.
		var addresses = textAddresses.Text.Split(new[] { '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(a => a.Trim())
			.Where(a => a.Length > 0)
			.ToList();
		// The first address MailAddress.TryCreate rejects stops the save with a warning, before
		// any server call.
		var invalid = addresses.FirstOrDefault(a => !MailAddress.TryCreate(a, out _));
		if (invalid != null)
		{
			MailClient.Common.UI.MessageBox.Show(this, "This is not a valid e-mail address: " + invalid, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		// With forwarding off, an empty list is accepted.
		if (checkEnabled.Checked && addresses.Count == 0)
		{
			MailClient.Common.UI.MessageBox.Show(this, "Enter the address to forward the messages to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		var settings = new MailForwardingSettings { Enabled = checkEnabled.Checked, ForwardTo = addresses, KeepCopy = checkKeepCopy.Checked };
		// Inputs are locked while saving so the settings cannot change under the pending call.
		settingsPanel.Enabled = false;
		buttonOk.Enabled = false;
		labelStatus.Text = "Saving…";
		try
		{
			await current.SetForwardingAsync(settings, cancellation.Token);
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			// The form may have been closed during the save; otherwise the inputs are unlocked
			// again so the user can retry.
			if (IsDisposed)
				return;
			labelStatus.Text = string.Empty;
			settingsPanel.Enabled = true;
			buttonOk.Enabled = true;
			MailClient.Common.UI.MessageBox.Show(this, "The forwarding could not be saved: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}

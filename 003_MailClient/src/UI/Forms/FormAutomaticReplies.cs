/*
 * Builds the automatic replies dialog in code and loads and saves its settings asynchronously
 * through an IAutomaticRepliesAccount. When an account is given, OnShown loads it at once.
 * Otherwise the combo is filled with the accounts that offer the feature, and selecting one sets
 * the account field and loads it. The settings panel and OK stay disabled until a load succeeds,
 * and UpdateEnabled keeps the single fields in step with the on/off choice, the schedule box and
 * the audience. One cancellation token, cancelled when the form closes, is shared by every load
 * and save.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits the automatic replies ("out of office") of an account's server: on or off, an optional
/// period, the reply, and for servers that tell the organization apart, who outside it gets which
/// reply. Without an account given, the user picks one of the accounts that offer it.
/// </summary>
public class FormAutomaticReplies : Form
{
	private readonly ComboBox comboAccounts;
	private readonly RadioButton radioOff;
	private readonly RadioButton radioOn;
	private readonly CheckBox checkScheduled;
	private readonly DateTimePicker dateStart;
	private readonly DateTimePicker dateEnd;
	private readonly TextBox textSubject;
	private readonly TextBox textMessage;
	private readonly GroupBox groupExternal;
	private readonly ComboBox comboAudience;
	private readonly TextBox textExternal;
	private readonly Label labelStatus;
	private readonly Button buttonOk;
	private readonly TableLayoutPanel settingsPanel;
	/// <summary>
	/// This single source lives as long as the form: it is cancelled in OnFormClosed and disposed
	/// in Dispose, so pending server calls end with the window.
	/// </summary>
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	/// <summary>
	/// Replaced whenever the user picks another account. LoadAsync and SaveAsync copy it first, and
	/// LoadAsync drops any result that arrives after the field has changed.
	/// </summary>
	private IAutomaticRepliesAccount account;

	public FormAutomaticReplies()
		: this(null)
	{
	}

	public FormAutomaticReplies(IAutomaticRepliesAccount account)
	{
		this.account = account;

		Text = MailClient.Resources.UI.Forms.AutomaticReplies ?? "Automatic replies";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		MinimumSize = new Size(480, 520);
		Size = new Size(540, 600);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		// The account picker is shown only when no account was passed in.
		comboAccounts = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, Visible = account == null };
		layout.Controls.Add(comboAccounts, 0, 0);

		// Starts disabled so that nothing can be edited or saved before the server's values are
		// shown.
		settingsPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Enabled = false };
		settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		radioOff = new RadioButton { Text = "Do not send automatic replies", AutoSize = true, Checked = true };
		radioOn = new RadioButton { Text = "Send automatic replies", AutoSize = true };
		radioOn.CheckedChanged += (s, e) => UpdateEnabled();
		settingsPanel.Controls.Add(radioOff, 0, 0);
		settingsPanel.SetColumnSpan(radioOff, 2);
		settingsPanel.Controls.Add(radioOn, 0, 1);
		settingsPanel.SetColumnSpan(radioOn, 2);

		checkScheduled = new CheckBox { Text = "Only send during this time range:", AutoSize = true };
		checkScheduled.CheckedChanged += (s, e) => UpdateEnabled();
		settingsPanel.Controls.Add(checkScheduled, 0, 2);
		settingsPanel.SetColumnSpan(checkScheduled, 2);
		// The default range runs from the next full hour today to the same hour tomorrow. For
		// example, at 14:25 it runs from today 15:00 to tomorrow 15:00, and at 23:40 Hour+1 is 24,
		// giving tomorrow 00:00 to the day after at 00:00.
		dateStart = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g", Dock = DockStyle.Fill, Value = DateTime.Today.AddHours(DateTime.Now.Hour + 1) };
		dateEnd = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g", Dock = DockStyle.Fill, Value = DateTime.Today.AddDays(1).AddHours(DateTime.Now.Hour + 1) };
		settingsPanel.Controls.Add(new Label { Text = "Start:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
		settingsPanel.Controls.Add(dateStart, 1, 3);
		settingsPanel.Controls.Add(new Label { Text = "End:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 4);
		settingsPanel.Controls.Add(dateEnd, 1, 4);

		settingsPanel.Controls.Add(new Label { Text = "Subject:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 5);
		textSubject = new TextBox { Dock = DockStyle.Fill };
		settingsPanel.Controls.Add(textSubject, 1, 5);
		var labelMessage = new Label { Text = "Reply:", AutoSize = true };
		settingsPanel.Controls.Add(labelMessage, 0, 6);
		settingsPanel.SetColumnSpan(labelMessage, 2);
		textMessage = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Height = 110, AcceptsReturn = true };
		settingsPanel.Controls.Add(textMessage, 0, 7);
		settingsPanel.SetColumnSpan(textMessage, 2);

		groupExternal = new GroupBox { Text = "Outside my organization", Dock = DockStyle.Fill, Height = 170 };
		var external = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
		comboAudience = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		comboAudience.Items.AddRange(new object[] { "Do not reply outside my organization", "Reply only to my contacts", "Reply to everybody" });
		// The item positions must equal the values of AutomaticRepliesAudience, because
		// ShowSettings and SaveAsync cast between the index and the enum and UpdateEnabled
		// compares the index with None. The third item is selected until settings are loaded.
		comboAudience.SelectedIndex = 2;
		comboAudience.SelectedIndexChanged += (s, e) => UpdateEnabled();
		textExternal = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true };
		external.Controls.Add(comboAudience);
		external.Controls.Add(textExternal);
		groupExternal.Controls.Add(external);
		settingsPanel.Controls.Add(groupExternal, 0, 8);
		settingsPanel.SetColumnSpan(groupExternal, 2);
		layout.Controls.Add(settingsPanel, 0, 1);

		var bottom = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		labelStatus = new Label { AutoSize = true, Anchor = AnchorStyles.Left, ForeColor = SystemColors.GrayText };
		bottom.Controls.Add(labelStatus, 0, 0);
		var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		buttonOk = new Button { Text = "OK", AutoSize = true, MinimumSize = new Size(90, 0), Enabled = false };
		// OK has no DialogResult of its own, so the dialog closes only when SaveAsync succeeds and
		// sets one.
		buttonOk.Click += async (s, e) => await SaveAsync();
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		bottom.Controls.Add(buttons, 1, 0);
		layout.Controls.Add(bottom, 0, 2);

		Controls.Add(layout);
		CancelButton = cancel;

		if (account == null)
		{
			foreach (var choice in SpecialSettingAccountPicker.GetChoices<IAutomaticRepliesAccount>())
				comboAccounts.Items.Add(choice);
			comboAccounts.SelectedIndexChanged += async (s, e) =>
			{
				// Each selection loads that account. If an earlier load is still pending, its
				// result is discarded by the account check in LoadAsync.
				this.account = (comboAccounts.SelectedItem as SpecialSettingAccountPicker.Choice<IAutomaticRepliesAccount>)?.SettingAccount;
				await LoadAsync();
			};
		}
	}

	protected override async void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// With no account given, setting SelectedIndex raises SelectedIndexChanged, which starts
		// the load. With no choices, only a status message is shown and the panel stays disabled.
		if (account != null)
			await LoadAsync();
		else if (comboAccounts.Items.Count > 0)
			comboAccounts.SelectedIndex = 0;
		else
			labelStatus.Text = MailClient.Resources.UI.Forms.NoAutomaticRepliesAccount ?? "None of your accounts supports automatic replies.";
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		// Pending loads and saves then end in OperationCanceledException, which both methods
		// ignore.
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
		// The account is copied before the await so that the result can be matched against the
		// field afterwards.
		var current = account;
		if (current == null)
			return;
		settingsPanel.Enabled = false;
		buttonOk.Enabled = false;
		labelStatus.Text = "Loading…";
		try
		{
			var settings = await current.GetAutomaticRepliesAsync(cancellation.Token);
			// A result is thrown away if the form closed or the user switched accounts during the
			// await, so one account's settings never appear under another.
			if (IsDisposed || current != account)
				return;
			// If the server returns no settings, the values of a new settings object are shown.
			// The external group is visible only for accounts that support external replies.
			ShowSettings(settings ?? new AutomaticRepliesSettings(), current.SupportsExternalReplies);
			settingsPanel.Enabled = true;
			buttonOk.Enabled = true;
			labelStatus.Text = string.Empty;
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			if (!IsDisposed)
				labelStatus.Text = "The automatic replies could not be read: " + ex.Message;
		}
	}

	private void ShowSettings(AutomaticRepliesSettings settings, bool external)
	{
		radioOn.Checked = settings.Enabled;
		radioOff.Checked = !settings.Enabled;
		checkScheduled.Checked = settings.Scheduled;
		// Dates at or below the picker's minimum are skipped, because the picker cannot hold them,
		// and the defaults set in the constructor stay.
		if (settings.Start > DateTimePicker.MinimumDateTime)
			dateStart.Value = settings.Start;
		if (settings.End > DateTimePicker.MinimumDateTime)
			dateEnd.Value = settings.End;
		textSubject.Text = settings.Subject ?? string.Empty;
		textMessage.Text = settings.Message ?? string.Empty;
		// The enum value is used directly as the combo index, following the item order set in the
		// constructor.
		comboAudience.SelectedIndex = (int)settings.ExternalAudience;
		textExternal.Text = settings.ExternalMessage ?? string.Empty;
		groupExternal.Visible = external;
		UpdateEnabled();
	}

	private void UpdateEnabled()
	{
		bool on = radioOn.Checked;
		checkScheduled.Enabled = on;
		dateStart.Enabled = dateEnd.Enabled = on && checkScheduled.Checked;
		textSubject.Enabled = textMessage.Enabled = on;
		comboAudience.Enabled = on;
		// The external reply text can be edited only while replies are on and the audience is not
		// None.
		textExternal.Enabled = on && comboAudience.SelectedIndex != (int)AutomaticRepliesAudience.None;
	}

	private async Task SaveAsync()
	{
		var current = account;
		if (current == null)
			return;
		// The range is checked only when it applies, meaning replies are on and scheduled. The end
		// must be strictly later, so 15:00 to 15:00 on the same day is rejected.
		if (radioOn.Checked && checkScheduled.Checked && dateEnd.Value <= dateStart.Value)
		{
			MailClient.Common.UI.MessageBox.Show(this, "The end of the time range must be after its start.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		// Every field is saved, even disabled ones, so a schedule or external reply kept while
		// replies are off is stored too. Math.Max turns -1 (no audience selected) into 0.
		var settings = new AutomaticRepliesSettings
		{
			Enabled = radioOn.Checked,
			Scheduled = checkScheduled.Checked,
			Start = dateStart.Value,
			End = dateEnd.Value,
			Subject = textSubject.Text,
			Message = textMessage.Text,
			ExternalAudience = (AutomaticRepliesAudience)Math.Max(0, comboAudience.SelectedIndex),
			ExternalMessage = textExternal.Text,
		};
		settingsPanel.Enabled = false;
		buttonOk.Enabled = false;
		labelStatus.Text = "Saving…";
		try
		{
			await current.SetAutomaticRepliesAsync(settings, cancellation.Token);
			// Setting DialogResult closes the dialog when it is shown modally.
			DialogResult = DialogResult.OK;
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			// After a failure, the panel and OK are enabled again so the user can retry. Nothing
			// is touched once the form has been disposed.
			if (IsDisposed)
				return;
			labelStatus.Text = string.Empty;
			settingsPanel.Enabled = true;
			buttonOk.Enabled = true;
			MailClient.Common.UI.MessageBox.Show(this, "The automatic replies could not be saved: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}

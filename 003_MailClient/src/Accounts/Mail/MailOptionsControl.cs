using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Mail;

namespace MailClient.Accounts.Mail;

/// <summary>
/// The settings page of a mail account in the accounts window: a tab switcher whose first page
/// holds the account's name, the sender's name and address and whether the account is enabled,
/// and one page per protocol account (its name and whether it is enabled). The name being edited
/// is told through <see cref="AccountNameChanged"/> so the list can show it before it is applied.
/// </summary>
public class MailOptionsControl : OptionsControl
{
	private readonly MailAccount account;
	private readonly MailAccountConfiguration configuration;
	private readonly bool readOnly;
	private readonly ControlPanelTabSwitcher tabSwitcher;
	private readonly SwitchPanel generalPanel;
	private readonly TextBox textAccountName;
	private readonly TextBox textUserName;
	private readonly TextBox textEmailAddress;
	private readonly CheckBox checkEnabled;
	private readonly Dictionary<IAccountConfiguration, (SwitchPanel Panel, TextBox Name, CheckBox Enabled)> subaccountPages = new Dictionary<IAccountConfiguration, (SwitchPanel, TextBox, CheckBox)>();

	/// <summary>Raised while the account name is being edited, before it is applied.</summary>
	public event EventHandler? AccountNameChanged;

	public MailOptionsControl(MailAccount account, bool readOnly)
	{
		this.account = account ?? throw new ArgumentNullException(nameof(account));
		this.configuration = account.MailConfiguration;
		this.readOnly = readOnly;

		tabSwitcher = new ControlPanelTabSwitcher { Dock = DockStyle.Fill };

		generalPanel = new SwitchPanel { Text = configuration.AccountName };
		var layout = NewLayout();
		textAccountName = AddTextRow(layout, 0, "Account name:", configuration.AccountName);
		textUserName = AddTextRow(layout, 1, "Your name:", configuration.EmailAddress?.Name ?? string.Empty);
		textEmailAddress = AddTextRow(layout, 2, "Email address:", configuration.EmailAddress?.Address ?? string.Empty);
		checkEnabled = new CheckBox { Text = "Enabled", AutoSize = true, Checked = configuration.Enabled, Enabled = !readOnly };
		layout.Controls.Add(checkEnabled, 1, 3);
		generalPanel.Controls.Add(layout);
		tabSwitcher.Controls.Add(generalPanel);

		textAccountName.TextChanged += (sender, e) => AccountNameChanged?.Invoke(this, EventArgs.Empty);

		foreach (var subconfiguration in configuration.AccountConfigurations)
		{
			var panel = new SwitchPanel { Text = subconfiguration.ProtocolName };
			var subLayout = NewLayout();
			var name = AddTextRow(subLayout, 0, "Account name:", subconfiguration.AccountName);
			subLayout.Controls.Add(new Label { Text = "Type:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			subLayout.Controls.Add(new Label { Text = subconfiguration.ProtocolName, AutoSize = true, Anchor = AnchorStyles.Left }, 1, 1);
			var enabled = new CheckBox { Text = "Enabled", AutoSize = true, Checked = subconfiguration.Enabled, Enabled = !readOnly };
			subLayout.Controls.Add(enabled, 1, 2);
			panel.Controls.Add(subLayout);
			tabSwitcher.Controls.Add(panel);
			subaccountPages[subconfiguration] = (panel, name, enabled);
		}

		// The tab switcher is the first child: the accounts window themes its pages as they are activated.
		Controls.Add(tabSwitcher);
		Size = new Size(500, 300);
		tabSwitcher.ActivatePanel(generalPanel);
	}

	/// <summary>The mail account the page edits.</summary>
	public MailAccount Account => account;

	/// <summary>Whether the account name on the page differs from the stored one.</summary>
	public bool AccountNameIsChanged => GetAccountName() != (configuration.AccountName ?? string.Empty);

	/// <summary>The account name as edited on the page (trimmed).</summary>
	public string GetAccountName() => textAccountName.Text.Trim();

	public override bool Modified
	{
		get
		{
			if (AccountNameIsChanged || checkEnabled.Checked != configuration.Enabled
				|| textUserName.Text.Trim() != (configuration.EmailAddress?.Name ?? string.Empty)
				|| textEmailAddress.Text.Trim() != (configuration.EmailAddress?.Address ?? string.Empty))
				return true;

			return subaccountPages.Any(p => p.Value.Name.Text.Trim() != (p.Key.AccountName ?? string.Empty) || p.Value.Enabled.Checked != p.Key.Enabled);
		}
	}

	/// <summary>
	/// Shows the page of the configuration: the page of one of the account's protocol accounts,
	/// or the general page for the account itself.
	/// </summary>
	public void ActivateOptionControl(IAccountConfiguration configuration)
	{
		if (configuration != null && subaccountPages.TryGetValue(configuration, out var page))
			tabSwitcher.ActivatePanel(page.Panel);
		else
			tabSwitcher.ActivatePanel(generalPanel);
	}

	/// <summary>Only an enabled account with a valid address can be the default mail account.</summary>
	public bool CanBeSetDefault()
	{
		return configuration.Enabled && configuration.EmailAddress != null && MailAddress.TryCreate(configuration.EmailAddress.Address, out _);
	}

	public override bool ValidateInput()
	{
		if (string.IsNullOrWhiteSpace(textAccountName.Text))
		{
			MailClient.Common.UI.MessageBox.Show(this, "Enter a name for the account.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			tabSwitcher.ActivatePanel(generalPanel);
			textAccountName.Focus();
			return false;
		}
		if (!MailAddress.TryCreate(textEmailAddress.Text.Trim(), out _))
		{
			MailClient.Common.UI.MessageBox.Show(this, "Enter a valid email address.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			tabSwitcher.ActivatePanel(generalPanel);
			textEmailAddress.Focus();
			return false;
		}
		return base.ValidateInput();
	}

	public override void Apply()
	{
		if (readOnly || !Modified)
			return;

		configuration.AccountName = GetAccountName();
		configuration.Enabled = checkEnabled.Checked;
		string userName = textUserName.Text.Trim();
		if (MailAddress.TryCreate(userName.Length > 0 ? userName : null, textEmailAddress.Text.Trim(), out MailAddress address))
			configuration.EmailAddress = address;

		foreach (var page in subaccountPages)
		{
			string name = page.Value.Name.Text.Trim();
			if (name.Length > 0)
				page.Key.AccountName = name;
			page.Key.Enabled = page.Value.Enabled.Checked;
		}

		configuration.Save();
	}

	private static TableLayoutPanel NewLayout()
	{
		var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		return layout;
	}

	private TextBox AddTextRow(TableLayoutPanel layout, int row, string caption, string? text)
	{
		layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
		var textBox = new TextBox { Dock = DockStyle.Fill, Text = text ?? string.Empty, ReadOnly = readOnly };
		layout.Controls.Add(textBox, 1, row);
		return textBox;
	}
}

using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;

namespace MailClient.UI.Forms;

/// <summary>
/// Makes the settings page of an account for the accounts window. Kinds of accounts with a page
/// of their own register it (<see cref="Register{TAccount}"/>); the chat services' pages are
/// known from the start. Any other account gets a general page with its name and whether it is
/// enabled.
/// </summary>
public static class OptionsControlFactory
{
	private static readonly List<(Type AccountType, Func<IAccount, bool, OptionsControl> Create)> factories = new();

	static OptionsControlFactory()
	{
		Register<SlackAccount>((account, readOnly) => account.Configuration is SlackAccountConfiguration configuration ? new SlackOptionsControl(configuration, account) : null);
		Register<RocketChatAccount>((account, readOnly) => account.Configuration is RocketChatAccountConfiguration configuration ? new RocketChatOptionsControl(configuration, account) : null);
		Register<MailClient.Accounts.Mail.MailAccount>((account, readOnly) => new MailClient.Accounts.Mail.MailOptionsControl(account, readOnly));
	}

	/// <summary>
	/// Registers the page of a kind of account. The latest registration of a kind wins; a page
	/// for a kind serves the kinds derived from it too unless they have their own.
	/// </summary>
	public static void Register<TAccount>(Func<TAccount, bool, OptionsControl> create) where TAccount : class, IAccount
	{
		if (create == null)
			throw new ArgumentNullException(nameof(create));
		lock (factories)
		{
			factories.RemoveAll(f => f.AccountType == typeof(TAccount));
			factories.Add((typeof(TAccount), (account, readOnly) => create((TAccount)account, readOnly)));
		}
	}

	/// <summary>
	/// The settings page of <paramref name="account"/>, or null when there is no account. With
	/// <paramref name="readOnly"/> the general page only shows the settings.
	/// </summary>
	public static OptionsControl GetOptionsControl(IAccount account, bool readOnly)
	{
		if (account == null)
			return null;

		Func<IAccount, bool, OptionsControl> create = null;
		lock (factories)
		{
			// The most derived registered kind the account is of.
			Type best = null;
			foreach (var factory in factories)
			{
				if (factory.AccountType.IsInstanceOfType(account) && (best == null || best.IsAssignableFrom(factory.AccountType)))
				{
					best = factory.AccountType;
					create = factory.Create;
				}
			}
		}
		return create?.Invoke(account, readOnly) ?? new GeneralAccountOptionsControl(account, readOnly);
	}

	/// <summary>
	/// The page of an account without a page of its own: its name, kind and whether it is enabled.
	/// </summary>
	private sealed class GeneralAccountOptionsControl : OptionsControl
	{
		private readonly IAccountConfiguration configuration;
		private readonly TextBox textName;
		private readonly CheckBox checkEnabled;

		public GeneralAccountOptionsControl(IAccount account, bool readOnly)
		{
			configuration = account.Configuration;

			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			layout.Controls.Add(new Label { Text = "Account name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			textName = new TextBox { Dock = DockStyle.Fill, Text = configuration?.AccountName ?? string.Empty, ReadOnly = readOnly };
			layout.Controls.Add(textName, 1, 0);

			layout.Controls.Add(new Label { Text = "Type:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			layout.Controls.Add(new Label { Text = configuration?.ProtocolName ?? account.GetType().Name, AutoSize = true, Anchor = AnchorStyles.Left }, 1, 1);

			checkEnabled = new CheckBox { Text = "Enabled", AutoSize = true, Checked = configuration?.Enabled ?? true, Enabled = !readOnly };
			layout.Controls.Add(checkEnabled, 1, 2);

			Controls.Add(layout);
			Size = new Size(400, 140);
		}

		public override bool Modified => configuration != null
			&& (textName.Text != (configuration.AccountName ?? string.Empty) || checkEnabled.Checked != configuration.Enabled);

		public override bool ValidateInput()
		{
			if (string.IsNullOrWhiteSpace(textName.Text))
			{
				MailClient.Common.UI.MessageBox.Show(this, "Enter a name for the account.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textName.Focus();
				return false;
			}
			return base.ValidateInput();
		}

		public override void Apply()
		{
			if (configuration == null || !Modified)
				return;
			configuration.AccountName = textName.Text.Trim();
			configuration.Enabled = checkEnabled.Checked;
			configuration.Save();
		}
	}
}

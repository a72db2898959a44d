using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Accounts.Rules;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The account button of the rule windows: the accounts with rules on their server, and the local
/// rules (no account).
/// </summary>
public class ControlToolStripButtonRulesAccounts : ControlToolStripButtonAccounts<IServerRulesAccount>
{
	protected override bool OfferNoAccount => true;

	public override string NoAccountText => "Local Rules";

	protected override IEnumerable<IServerRulesAccount> GetAccounts()
	{
		return Program.AccountManager.Accounts.OfType<MailAccount>()
			.SelectMany(a => a.Accounts.OfType<IServerRulesAccount>())
			.Distinct();
	}

	protected override string GetText(IServerRulesAccount account, MailClient.UI.Forms.MailAddressTuple? address)
	{
		return (account as IAccount)?.Configuration.AccountName ?? account.Configuration.ConfigurationUID;
	}
}

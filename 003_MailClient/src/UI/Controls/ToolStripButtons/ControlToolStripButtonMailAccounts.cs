using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The From button of the compose window: the mail accounts, each with its sender addresses.
/// </summary>
public class ControlToolStripButtonMailAccounts : ControlToolStripButtonAccounts<MailAccount>
{
	protected override IEnumerable<MailAccount> GetAccounts()
	{
		return base.GetAccounts().Where(a => a.CanSend);
	}

	protected override IEnumerable<MailAddressTuple?> GetAddresses(MailAccount account)
	{
		foreach (var address in account.MailAddresses)
			yield return new MailAddressTuple { From = address, Sender = address };
	}

	protected override string GetText(MailAccount account, MailAddressTuple? address)
	{
		return address?.From?.ToString() ?? base.GetText(account, address);
	}

	/// <summary>
	/// Chooses the account with the sender address; an address the account does not list is chosen
	/// as given.
	/// </summary>
	public void SelectAccount(MailAccount? account, MailAddress? address)
	{
		if (account == null || address == null)
		{
			SelectAccount(account);
			return;
		}
		MailAddressTuple tuple = GetAddresses(account).FirstOrDefault(t => t?.From != null && string.Equals(t.From.Address, address.Address, StringComparison.OrdinalIgnoreCase))
			?? new MailAddressTuple { From = address, Sender = address };
		Select(account, tuple);
	}
}

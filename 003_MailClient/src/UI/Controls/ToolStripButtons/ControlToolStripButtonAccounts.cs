using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// A button that shows the chosen account and lets the user pick another from its drop-down. An
/// account can appear with several addresses (one item each); the item's Tag is an AccountTuple.
/// </summary>
public class ControlToolStripButtonAccounts<TAccount> : ControlToolStripButton where TAccount : class
{
	/// <summary>
	/// An entry of the drop-down: the account and the address it stands for (null when the
	/// account has one entry only).
	/// </summary>
	public class AccountTuple
	{
		public AccountTuple(TAccount? account, MailAddressTuple? tag)
		{
			Account = account;
			Tag = tag;
		}

		public TAccount? Account { get; }

		public MailAddressTuple? Tag { get; }
	}

	private TAccount? selectedAccount;
	private MailAddressTuple? selectedMailAddress;
	private Image? noAccountImage;

	public ControlToolStripButtonAccounts()
	{
		DropDownSplit = false;
		Text = NoAccountText;
		// The drop-down is filled at once, so its item count tells whether there is a choice.
		HandleCreated += (s, e) => FillDropDown();
		DropDownOpening += (s, e) => FillDropDown();
	}

	/// <summary>
	/// The chosen account (null: none, e.g. the local rules).
	/// </summary>
	[Browsable(false)]
	public TAccount? SelectedAccount => selectedAccount;

	/// <summary>
	/// The chosen address of the chosen account.
	/// </summary>
	[Browsable(false)]
	public MailAddressTuple? SelectedMailAddress => selectedMailAddress;

	/// <summary>
	/// The image shown while no account is chosen.
	/// </summary>
	[DefaultValue(null)]
	public Image? NoAccountImage
	{
		get => noAccountImage;
		set
		{
			noAccountImage = value;
			if (selectedAccount == null)
				Image = value;
		}
	}

	/// <summary>
	/// Raised before the chosen account changes.
	/// </summary>
	public event EventHandler? AccountChanging;

	/// <summary>
	/// Raised after the chosen account changed.
	/// </summary>
	public event EventHandler? AccountChanged;

	/// <summary>
	/// The text of the entry for no account.
	/// </summary>
	public virtual string NoAccountText
	{
		get => noAccountText;
		set
		{
			noAccountText = value ?? string.Empty;
			if (selectedAccount == null)
				Text = NoAccountText;
		}
	}

	private string noAccountText = string.Empty;

	/// <summary>
	/// True when the drop-down offers an entry for no account.
	/// </summary>
	protected virtual bool OfferNoAccount => false;

	/// <summary>
	/// The accounts offered.
	/// </summary>
	protected virtual IEnumerable<TAccount> GetAccounts()
	{
		return Program.AccountManager.Accounts.OfType<TAccount>();
	}

	/// <summary>
	/// The addresses an account is offered with; a single null for an account offered once.
	/// </summary>
	protected virtual IEnumerable<MailAddressTuple?> GetAddresses(TAccount account)
	{
		yield return null;
	}

	/// <summary>
	/// The text of an entry.
	/// </summary>
	protected virtual string GetText(TAccount account, MailAddressTuple? address)
	{
		return (account as IAccount)?.Configuration.AccountName ?? account.ToString() ?? string.Empty;
	}

	/// <summary>
	/// Chooses the account (its first address); null chooses no account.
	/// </summary>
	public void SelectAccount(TAccount? account)
	{
		Select(account, account == null ? null : GetAddresses(account).FirstOrDefault());
	}

	/// <summary>
	/// Chooses the account with the address.
	/// </summary>
	public void Select(TAccount? account, MailAddressTuple? address)
	{
		if (account == selectedAccount && address == selectedMailAddress)
			return;
		AccountChanging?.Invoke(this, EventArgs.Empty);
		selectedAccount = account;
		selectedMailAddress = address;
		Text = account == null ? NoAccountText : GetText(account, address);
		Image = account == null ? noAccountImage : Image;
		AccountChanged?.Invoke(this, EventArgs.Empty);
	}

	private void FillDropDown()
	{
		DropDownItems.Clear();
		if (OfferNoAccount)
			AddItem(null, null, NoAccountText);
		foreach (TAccount account in GetAccounts())
		{
			foreach (MailAddressTuple? address in GetAddresses(account))
				AddItem(account, address, GetText(account, address));
		}
	}

	private void AddItem(TAccount? account, MailAddressTuple? address, string text)
	{
		var item = new ToolStripMenuItem(text)
		{
			Tag = new AccountTuple(account, address),
			Checked = account == selectedAccount && address == selectedMailAddress,
		};
		item.Click += (s, e) =>
		{
			var tuple = (AccountTuple)((System.Windows.Forms.ToolStripItem)s!).Tag;
			Select(tuple.Account, tuple.Tag);
		};
		DropDownItems.Add(item);
	}
}

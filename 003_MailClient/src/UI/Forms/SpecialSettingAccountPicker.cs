using MailClient.Accounts.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the mail accounts whose server offers a special setting (automatic replies, forwarding...)
/// with the object that reads and writes it.
/// </summary>
internal static class SpecialSettingAccountPicker
{
	/// <summary>An account with the setting: the mail account (for its name) and the setting's owner.</summary>
	internal sealed class Choice<T>
	{
		public Choice(MailAccount account, T settingAccount)
		{
			Account = account;
			SettingAccount = settingAccount;
		}

		public MailAccount Account { get; }

		public T SettingAccount { get; }

		public override string ToString() => Account?.Configuration?.AccountName ?? SettingAccount?.ToString() ?? string.Empty;
	}

	/// <summary>The mail accounts that offer the setting <typeparamref name="T"/>.</summary>
	public static List<Choice<T>> GetChoices<T>() where T : class
	{
		var result = new List<Choice<T>>();
		foreach (var account in Program.AccountManager.AccountsWithFolders.OfType<MailAccount>())
		{
			if (account.TryGetSpecialSettingAccount<T>(out T settingAccount) && settingAccount != null)
				result.Add(new Choice<T>(account, settingAccount));
		}
		return result;
	}
}

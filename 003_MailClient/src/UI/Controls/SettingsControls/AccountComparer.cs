using MailClient.Accounts;

namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// Orders accounts as the account list does: by priority, then by name.
/// </summary>
public class AccountComparer : IComparer<IAccount>
{
	public static AccountComparer Instance { get; } = new AccountComparer();

	public int Compare(IAccount? x, IAccount? y)
	{
		if (ReferenceEquals(x, y))
		{
			return 0;
		}
		if (x == null)
		{
			return -1;
		}
		if (y == null)
		{
			return 1;
		}
		int result = x.Configuration.Priority.CompareTo(y.Configuration.Priority);
		return result != 0 ? result : string.Compare(x.Configuration.AccountName, y.Configuration.AccountName, StringComparison.CurrentCultureIgnoreCase);
	}
}

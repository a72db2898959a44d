using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient.UI.Forms;

/// <summary>
/// Opens the preferences and tells the windows when settings were saved, so they apply them.
/// </summary>
public static class UISettingsManager
{
	/// <summary>Raised after settings were saved; the sender is the preferences window.</summary>
	public static event EventHandler SettingsChanged;

	/// <summary>Opens the preferences at their first page.</summary>
	public static void ShowSettings() => ShowSettings(null);

	/// <summary>Opens the preferences at a page (by its name, as "Layout"; unknown or empty for the first).</summary>
	public static void ShowSettings(string page)
	{
		using var form = new formSettings(string.IsNullOrEmpty(page) ? null : page);
		form.ShowDialog(UIUtils.FindTopLevelForm());
	}

	/// <summary>
	/// Opens the notification choices: an account's own (in its properties), or the
	/// application-wide ones for no account.
	/// </summary>
	public static void ShowSettingsOnNotifications(IAccount account)
	{
		if (account != null)
			formAccounts.ShowAccountProperties(account);
		else
			ShowSettings("Notifications");
	}

	/// <summary>Tells the listeners that settings were saved.</summary>
	internal static void OnSettingsChanged(formSettings sender)
	{
		SettingsChanged?.Invoke(sender, EventArgs.Empty);
	}
}

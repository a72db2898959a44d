using System.Globalization;
using System.Resources;

namespace MailClient.Accounts;

/// <summary>The localizable texts of this part of the program.</summary>
public static class Accounts_base
{
	private static ResourceManager? resourceManager;

	public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("MailClient.src.Accounts.Accounts_base", typeof(Accounts_base).Assembly);

	public static CultureInfo? Culture { get; set; }

	public static string ChangedTo => ResourceManager.GetString("ChangedTo", Culture) ?? "ChangedTo";

	public static string ForcedOfflineIsTrue => ResourceManager.GetString("ForcedOfflineIsTrue", Culture) ?? "ForcedOfflineIsTrue";

	public static string MailRestriction => ResourceManager.GetString("MailRestriction", Culture) ?? "MailRestriction";

	public static string MailRestrictionText => ResourceManager.GetString("MailRestrictionText", Culture) ?? "MailRestrictionText";

	public static string Offline => ResourceManager.GetString("Offline", Culture) ?? "Offline";

	public static string Online => ResourceManager.GetString("Online", Culture) ?? "Online";

	public static string OnlineState => ResourceManager.GetString("OnlineState", Culture) ?? "OnlineState";
}

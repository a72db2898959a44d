/*
 * Gives typed static access to the localized strings of the resource
 * "MailClient.Resources.Accounts_base" embedded in this assembly. Each string property asks one
 * shared ResourceManager for the key of its own name, passing the class-wide Culture; while that
 * is null, lookups follow the calling thread's current UI culture.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Accounts_base
{
	/// <summary>
	/// Created at the first read of ResourceManager and reused for every later lookup.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null until Culture is set; being static, one setting applies to every property of the class
	/// on every thread.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Accounts_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// Reference comparison with null, so the manager is built only once it is first
			// needed.
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Accounts_base", typeof(Accounts_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <summary>
	/// GetString returns null for a key found in no culture along the fallback chain, so each
	/// property can yield null.
	/// </summary>
	internal static string CalendarAccountName => ResourceManager.GetString("CalendarAccountName", resourceCulture);
	internal static string CalendarAndContactsAccountName => ResourceManager.GetString("CalendarAndContactsAccountName", resourceCulture);
	internal static string ChangedTo => ResourceManager.GetString("ChangedTo", resourceCulture);
	internal static string ChatAccountName => ResourceManager.GetString("ChatAccountName", resourceCulture);
	internal static string ChatRestriction => ResourceManager.GetString("ChatRestriction", resourceCulture);
	internal static string ChatRestrictionText => ResourceManager.GetString("ChatRestrictionText", resourceCulture);
	internal static string ContactsAccountName => ResourceManager.GetString("ContactsAccountName", resourceCulture);
	internal static string Error => ResourceManager.GetString("Error", resourceCulture);
	internal static string ForcedOfflineIsTrue => ResourceManager.GetString("ForcedOfflineIsTrue", resourceCulture);
	internal static string MailAccountName => ResourceManager.GetString("MailAccountName", resourceCulture);
	internal static string MailRestriction => ResourceManager.GetString("MailRestriction", resourceCulture);
	internal static string MailRestrictionText => ResourceManager.GetString("MailRestrictionText", resourceCulture);
	internal static string NoteAccountName => ResourceManager.GetString("NoteAccountName", resourceCulture);
	internal static string Offline => ResourceManager.GetString("Offline", resourceCulture);
	internal static string Online => ResourceManager.GetString("Online", resourceCulture);
	internal static string OnlineState => ResourceManager.GetString("OnlineState", resourceCulture);
	internal static string SlackAccountName => ResourceManager.GetString("SlackAccountName", resourceCulture);
	internal static string TeamsAccountName => ResourceManager.GetString("TeamsAccountName", resourceCulture);
}

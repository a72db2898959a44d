/*
 * Serves localized titles, descriptions and include-option captions, grouped by key prefixes such
 * as Account_, Settings_, Signatures_ and Quicktexts_, from the embedded resource set
 * "MailClient.Resources.UI.QRCodeExport". Each static property sends its own key and the shared
 * culture override to a single ResourceManager, which is created on first access. No caching
 * happens at this level, so each read returns the entry for whatever culture is current at that
 * moment.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class QRCodeExport
{
	/// <summary>
	/// Stays null until the first property read builds the manager, which is then reused.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// When set, overrides the thread's UI culture for all lookups in this class; when null, the
	/// thread culture is used.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal QRCodeExport()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The manager is tied to this class's assembly and to this exact base name, so
				// moving or renaming the embedded resource without updating the string breaks
				// every property.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.QRCodeExport", typeof(QRCodeExport).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		// Returns only the stored override; it does not report the culture that actually resolved
		// a lookup.
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <summary>
	/// The underscore-separated key is used exactly as written; the prefix groups the entries by
	/// name only and has no effect on lookup.
	/// </summary>
	internal static string Account_Description => ResourceManager.GetString("Account_Description", resourceCulture);
	internal static string Account_IncludeAvatarOption => ResourceManager.GetString("Account_IncludeAvatarOption", resourceCulture);
	/// <summary>
	/// Account_IncludeAvatarOption and Account_IncludeAvatarsOption are different keys, each
	/// resolved from its own resource entry.
	/// </summary>
	internal static string Account_IncludeAvatarsOption => ResourceManager.GetString("Account_IncludeAvatarsOption", resourceCulture);
	internal static string Account_IncludeCertificatesOption => ResourceManager.GetString("Account_IncludeCertificatesOption", resourceCulture);
	internal static string Account_IncludePasswordsOption => ResourceManager.GetString("Account_IncludePasswordsOption", resourceCulture);
	internal static string Account_IncludeSignaturesOption => ResourceManager.GetString("Account_IncludeSignaturesOption", resourceCulture);
	internal static string Account_IncludeTemplatesOption => ResourceManager.GetString("Account_IncludeTemplatesOption", resourceCulture);
	internal static string Account_Title => ResourceManager.GetString("Account_Title", resourceCulture);
	internal static string Accounts_Title => ResourceManager.GetString("Accounts_Title", resourceCulture);
	internal static string Quicktexts_Description => ResourceManager.GetString("Quicktexts_Description", resourceCulture);
	internal static string Quicktexts_Title => ResourceManager.GetString("Quicktexts_Title", resourceCulture);
	internal static string Settings_Description => ResourceManager.GetString("Settings_Description", resourceCulture);
	internal static string Settings_IncludeAccountsOption => ResourceManager.GetString("Settings_IncludeAccountsOption", resourceCulture);
	internal static string Settings_IncludeBlacklistOption => ResourceManager.GetString("Settings_IncludeBlacklistOption", resourceCulture);
	internal static string Settings_IncludeCertificatesOption => ResourceManager.GetString("Settings_IncludeCertificatesOption", resourceCulture);
	internal static string Settings_IncludePrivateKeysOption => ResourceManager.GetString("Settings_IncludePrivateKeysOption", resourceCulture);
	internal static string Settings_IncludeQuicktextsOption => ResourceManager.GetString("Settings_IncludeQuicktextsOption", resourceCulture);
	internal static string Settings_IncludeSearchFoldersOption => ResourceManager.GetString("Settings_IncludeSearchFoldersOption", resourceCulture);
	internal static string Settings_IncludeSettingsOption => ResourceManager.GetString("Settings_IncludeSettingsOption", resourceCulture);
	internal static string Settings_IncludeSignaturesOption => ResourceManager.GetString("Settings_IncludeSignaturesOption", resourceCulture);
	internal static string Settings_IncludeTagsOption => ResourceManager.GetString("Settings_IncludeTagsOption", resourceCulture);
	internal static string Settings_IncludeTemplatesOption => ResourceManager.GetString("Settings_IncludeTemplatesOption", resourceCulture);
	internal static string Settings_Title => ResourceManager.GetString("Settings_Title", resourceCulture);
	internal static string Signatures_Description => ResourceManager.GetString("Signatures_Description", resourceCulture);
	internal static string Signatures_IncludeUsesOption => ResourceManager.GetString("Signatures_IncludeUsesOption", resourceCulture);
	/// <summary>
	/// Returns null if no culture in the fallback chain has this key.
	/// </summary>
	internal static string Signatures_Title => ResourceManager.GetString("Signatures_Title", resourceCulture);
}

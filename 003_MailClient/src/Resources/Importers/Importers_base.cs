/*
 * Serves localized text for the import features as static string properties. Each property passes
 * its own key to one shared ResourceManager, which is created on first use and bound to the
 * "MailClient.Resources.Importers.Importers_base" resources embedded in this assembly. Every
 * lookup uses the culture held in resourceCulture. That field stays null until Culture is set, and
 * while it is null the ResourceManager falls back to the current thread's CurrentUICulture.
 */
namespace MailClient.Resources.Importers;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Importers_base
{
	/// <summary>
	/// Created on the first read of ResourceManager and then reused by every property, so the
	/// resource set is located only once per process instead of once per lookup.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Belongs to this class alone: setting it changes lookups here but not those of the other
	/// resource classes, each of which keeps its own culture field.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Importers_base()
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
				// The base name must equal the manifest name of the embedded .resources file. If
				// it does not, nothing fails here; the first GetString call throws
				// MissingManifestResourceException instead.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Importers.Importers_base", typeof(Importers_base).Assembly);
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
	/// Every property does a fresh lookup on each read. Keys are compared case-sensitively, so
	/// "Emdf", "iCalendar" and "vCard" must keep their exact casing in the resource file. A key
	/// absent from every culture, neutral resources included, makes the property return null.
	/// </summary>
	internal static string AccountName => ResourceManager.GetString("AccountName", resourceCulture);
	internal static string Applications => ResourceManager.GetString("Applications", resourceCulture);
	internal static string CSV => ResourceManager.GetString("CSV", resourceCulture);
	internal static string Emdf => ResourceManager.GetString("Emdf", resourceCulture);
	internal static string EmlFiles => ResourceManager.GetString("EmlFiles", resourceCulture);
	internal static string Files => ResourceManager.GetString("Files", resourceCulture);
	internal static string iCalendar => ResourceManager.GetString("iCalendar", resourceCulture);
	internal static string ImportWabContactsQuestion => ResourceManager.GetString("ImportWabContactsQuestion", resourceCulture);
	internal static string MailApp => ResourceManager.GetString("MailApp", resourceCulture);
	internal static string Mbox => ResourceManager.GetString("Mbox", resourceCulture);
	internal static string OLM => ResourceManager.GetString("OLM", resourceCulture);
	internal static string OutlookExpress => ResourceManager.GetString("OutlookExpress", resourceCulture);
	internal static string Postbox => ResourceManager.GetString("Postbox", resourceCulture);
	internal static string PST => ResourceManager.GetString("PST", resourceCulture);
	internal static string RWZ => ResourceManager.GetString("RWZ", resourceCulture);
	internal static string Settings => ResourceManager.GetString("Settings", resourceCulture);
	internal static string Thunderbird => ResourceManager.GetString("Thunderbird", resourceCulture);
	internal static string vCard => ResourceManager.GetString("vCard", resourceCulture);
	internal static string vNote => ResourceManager.GetString("vNote", resourceCulture);
	internal static string WindowsAddressBook => ResourceManager.GetString("WindowsAddressBook", resourceCulture);
	internal static string FormatNotReadable => ResourceManager.GetString("FormatNotReadable", resourceCulture);
	internal static string IncrediMail => ResourceManager.GetString("IncrediMail", resourceCulture);
	internal static string Outlook => ResourceManager.GetString("Outlook", resourceCulture);
	internal static string TheBat => ResourceManager.GetString("TheBat", resourceCulture);
	internal static string Version6Database => ResourceManager.GetString("Version6Database", resourceCulture);
	internal static string Version6RulesSkipped => ResourceManager.GetString("Version6RulesSkipped", resourceCulture);
}

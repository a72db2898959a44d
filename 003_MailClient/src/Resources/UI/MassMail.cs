/*
 * Exposes named localized strings, most of them contact and date field labels, as static read-only
 * properties backed by the embedded resource set "MailClient.Resources.UI.MassMail". Every
 * property reads the shared ResourceManager, which is built on first use and kept afterwards, and
 * passes the class-wide culture override. No call order is needed: the first property read creates
 * the manager. Because each read does a new lookup, changing Culture affects every later read.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class MassMail
{
	/// <summary>
	/// Holds the ResourceManager once the ResourceManager getter creates it; it stays null until
	/// the first string is requested and is then reused for the rest of the process.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Culture passed to every GetString call in this class; while it is null, ResourceManager
	/// resolves strings against the calling thread's CurrentUICulture.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// Every member is static, so an instance carries no state and is not needed for any lookup.
	/// </summary>
	internal MassMail()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// Creates the manager only on the first access; later calls return the same instance.
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.MassMail", typeof(MassMail).Assembly);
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
	/// Each getter looks the string up on every read and returns null when no resource set in the
	/// fallback chain holds the key.
	/// </summary>
	internal static string Address => ResourceManager.GetString("Address", resourceCulture);
	internal static string Company => ResourceManager.GetString("Company", resourceCulture);
	internal static string Contact => ResourceManager.GetString("Contact", resourceCulture);
	internal static string Date => ResourceManager.GetString("Date", resourceCulture);
	internal static string DateAndTime => ResourceManager.GetString("DateAndTime", resourceCulture);
	internal static string DisplayAs => ResourceManager.GetString("DisplayAs", resourceCulture);
	internal static string Email => ResourceManager.GetString("Email", resourceCulture);
	internal static string EmailAddress => ResourceManager.GetString("EmailAddress", resourceCulture);
	internal static string FullName => ResourceManager.GetString("FullName", resourceCulture);
	internal static string GivenName => ResourceManager.GetString("GivenName", resourceCulture);
	internal static string HomeAddress => ResourceManager.GetString("HomeAddress", resourceCulture);
	/// <summary>
	/// This key and HomeAddress are separate entries, so each must exist in the resource file.
	/// </summary>
	internal static string HomeAddress_Singleline => ResourceManager.GetString("HomeAddress_Singleline", resourceCulture);
	internal static string HomePhone => ResourceManager.GetString("HomePhone", resourceCulture);
	internal static string LongDate => ResourceManager.GetString("LongDate", resourceCulture);
	internal static string MobilePhone => ResourceManager.GetString("MobilePhone", resourceCulture);
	internal static string Month => ResourceManager.GetString("Month", resourceCulture);
	internal static string Phone => ResourceManager.GetString("Phone", resourceCulture);
	internal static string Prefix => ResourceManager.GetString("Prefix", resourceCulture);
	internal static string Salutation => ResourceManager.GetString("Salutation", resourceCulture);
	internal static string Suffix => ResourceManager.GetString("Suffix", resourceCulture);
	internal static string Surname => ResourceManager.GetString("Surname", resourceCulture);
	internal static string Title => ResourceManager.GetString("Title", resourceCulture);
	internal static string WorkAddress => ResourceManager.GetString("WorkAddress", resourceCulture);
	internal static string WorkAddress_Singleline => ResourceManager.GetString("WorkAddress_Singleline", resourceCulture);
	internal static string WorkEmailAddress => ResourceManager.GetString("WorkEmailAddress", resourceCulture);
	internal static string WorkPhone => ResourceManager.GetString("WorkPhone", resourceCulture);
}

namespace MailClient.Protocols.Gdata.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Gdata_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Gdata_base()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Protocols.Gdata.Resources.Gdata_base", typeof(Gdata_base).Assembly);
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

	internal static string VisibilityDefault => ResourceManager.GetString("VisibilityDefault", resourceCulture);
	internal static string VisibilityPrivate => ResourceManager.GetString("VisibilityPrivate", resourceCulture);
	internal static string VisibilityPublic => ResourceManager.GetString("VisibilityPublic", resourceCulture);
}

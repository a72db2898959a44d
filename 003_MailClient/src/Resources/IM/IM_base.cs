namespace MailClient.Resources.IM;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class IM_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal IM_base()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.IM.IM_base", typeof(IM_base).Assembly);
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

	internal static string Away => ResourceManager.GetString("Away", resourceCulture);
	internal static string CallOut => ResourceManager.GetString("CallOut", resourceCulture);
	internal static string DoNotDisturb => ResourceManager.GetString("DoNotDisturb", resourceCulture);
	internal static string FreeForChat => ResourceManager.GetString("FreeForChat", resourceCulture);
	internal static string NotAuthorized => ResourceManager.GetString("NotAuthorized", resourceCulture);
	internal static string NotAvailable => ResourceManager.GetString("NotAvailable", resourceCulture);
	internal static string Offline => ResourceManager.GetString("Offline", resourceCulture);
	internal static string Online => ResourceManager.GetString("Online", resourceCulture);
}

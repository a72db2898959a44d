namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Utils
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Utils()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Utils", typeof(Utils).Assembly);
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

	internal static string ApplicationIsUninitializing => ResourceManager.GetString("ApplicationIsUninitializing", resourceCulture);
	internal static string ReplyPrefix => ResourceManager.GetString("ReplyPrefix", resourceCulture);
	internal static string ForwardPrefix => ResourceManager.GetString("ForwardPrefix", resourceCulture);
	internal static string SizeBytes => ResourceManager.GetString("SizeBytes", resourceCulture);
	internal static string SizeKilobytes => ResourceManager.GetString("SizeKilobytes", resourceCulture);
	internal static string SizeMegabytes => ResourceManager.GetString("SizeMegabytes", resourceCulture);
	internal static string SizeGigabytes => ResourceManager.GetString("SizeGigabytes", resourceCulture);
}

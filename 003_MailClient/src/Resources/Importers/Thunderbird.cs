namespace MailClient.Resources.Importers;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Thunderbird
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Thunderbird()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Importers.Thunderbird", typeof(Thunderbird).Assembly);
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

	internal static string SelectThunderbirdDataFilePath => ResourceManager.GetString("SelectThunderbirdDataFilePath", resourceCulture);
	internal static string ThunderbirdIsRunning => ResourceManager.GetString("ThunderbirdIsRunning", resourceCulture);
	internal static string ThunderbirdIsRunningTitle => ResourceManager.GetString("ThunderbirdIsRunningTitle", resourceCulture);
}

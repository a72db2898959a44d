namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class ServerSettings
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal ServerSettings()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.ServerSettings", typeof(ServerSettings).Assembly);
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

	internal static string ServerSettingsDoYouWantToImport => ResourceManager.GetString("ServerSettingsDoYouWantToImport", resourceCulture);
	internal static string ServerSettingsDoYouWantToImportTitle => ResourceManager.GetString("ServerSettingsDoYouWantToImportTitle", resourceCulture);
	internal static string ServerSettingsImportingTitle => ResourceManager.GetString("ServerSettingsImportingTitle", resourceCulture);
	internal static string XmlValidationErrorColumn => ResourceManager.GetString("XmlValidationErrorColumn", resourceCulture);
	internal static string XmlValidationErrorLine => ResourceManager.GetString("XmlValidationErrorLine", resourceCulture);
}

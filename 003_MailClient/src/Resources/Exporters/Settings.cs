namespace MailClient.Resources.Exporters;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Settings
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Settings()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Exporters.Settings", typeof(Settings).Assembly);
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

	internal static string ErrorWhenSavingAccount => ResourceManager.GetString("ErrorWhenSavingAccount", resourceCulture);
	internal static string ErrorWhenSavingAccountTitle => ResourceManager.GetString("ErrorWhenSavingAccountTitle", resourceCulture);
	internal static string ExportingWantToEncrypt => ResourceManager.GetString("ExportingWantToEncrypt", resourceCulture);
	internal static string ExportingWantToEncryptTitle => ResourceManager.GetString("ExportingWantToEncryptTitle", resourceCulture);
	internal static string ExportPasswordDescription => ResourceManager.GetString("ExportPasswordDescription", resourceCulture);
	internal static string ExportPasswordTitle => ResourceManager.GetString("ExportPasswordTitle", resourceCulture);
	internal static string XmlFile => ResourceManager.GetString("XmlFile", resourceCulture);
}

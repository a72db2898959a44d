namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class DataFile
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal DataFile()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.DataFile", typeof(DataFile).Assembly);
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

	internal static string BrandDataFile => ResourceManager.GetString("BrandDataFile", resourceCulture);
	internal static string OutlookDataFile => ResourceManager.GetString("OutlookDataFile", resourceCulture);
}

namespace MailClient.Common.UI.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class TaskDialog
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal TaskDialog()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Common.UI.Resources.TaskDialog", typeof(TaskDialog).Assembly);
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

	internal static string Cancel => ResourceManager.GetString("Cancel", resourceCulture);
	internal static string CloSe => ResourceManager.GetString("CloSe", resourceCulture);
	internal static string Ignore => ResourceManager.GetString("Ignore", resourceCulture);
	internal static string IgnoreAll => ResourceManager.GetString("IgnoreAll", resourceCulture);
	internal static string No => ResourceManager.GetString("No", resourceCulture);
	internal static string NoForAll => ResourceManager.GetString("NoForAll", resourceCulture);
	internal static string Yes => ResourceManager.GetString("Yes", resourceCulture);
	internal static string YesForAll => ResourceManager.GetString("YesForAll", resourceCulture);
}

namespace MailClient.Resources.UI.Controls;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class ControlSidebar_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal ControlSidebar_base()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Controls.ControlSidebar_base", typeof(ControlSidebar_base).Assembly);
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

	internal static string AccountSettingsMenuItem => ResourceManager.GetString("AccountSettingsMenuItem", resourceCulture);
	internal static string Date => ResourceManager.GetString("Date", resourceCulture);
	internal static string TargetFolderIsNotCompatible => ResourceManager.GetString("TargetFolderIsNotCompatible", resourceCulture);
}

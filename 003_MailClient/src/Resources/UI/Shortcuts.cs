namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Shortcuts
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Shortcuts()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Shortcuts", typeof(Shortcuts).Assembly);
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

	internal static string ErrorDuplicateShortcut => ResourceManager.GetString("ErrorDuplicateShortcut", resourceCulture);
	internal static string ErrorDuplicateShortcutQuickAction => ResourceManager.GetString("ErrorDuplicateShortcutQuickAction", resourceCulture);
	internal static string ErrorDuplicateShortcutTag => ResourceManager.GetString("ErrorDuplicateShortcutTag", resourceCulture);
	internal static string ErrorDuplicateShortcutTitle => ResourceManager.GetString("ErrorDuplicateShortcutTitle", resourceCulture);
	internal static string ErrorNotAllowedShortcut3 => ResourceManager.GetString("ErrorNotAllowedShortcut3", resourceCulture);
	internal static string ErrorNotAllowedShortcutTitle => ResourceManager.GetString("ErrorNotAllowedShortcutTitle", resourceCulture);
}

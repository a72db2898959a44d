namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Menus
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Menus()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Menus", typeof(Menus).Assembly);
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

	internal static string NewChatMessage => ResourceManager.GetString("NewChatMessage", resourceCulture);
	internal static string NewContact => ResourceManager.GetString("NewContact", resourceCulture);
	internal static string NewEvent => ResourceManager.GetString("NewEvent", resourceCulture);
	internal static string NewMessage => ResourceManager.GetString("NewMessage", resourceCulture);
	internal static string NewNote => ResourceManager.GetString("NewNote", resourceCulture);
	internal static string NewTask => ResourceManager.GetString("NewTask", resourceCulture);
}

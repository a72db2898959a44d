namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Tasks
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Tasks()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Tasks", typeof(Tasks).Assembly);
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

	internal static string UserStatusCompleted => ResourceManager.GetString("UserStatusCompleted", resourceCulture);
	internal static string UserStatusDeferred => ResourceManager.GetString("UserStatusDeferred", resourceCulture);
	internal static string UserStatusInProgress => ResourceManager.GetString("UserStatusInProgress", resourceCulture);
	internal static string UserStatusNotStarted => ResourceManager.GetString("UserStatusNotStarted", resourceCulture);
	internal static string UserStatusWaitingOnSomeoneElse => ResourceManager.GetString("UserStatusWaitingOnSomeoneElse", resourceCulture);
}

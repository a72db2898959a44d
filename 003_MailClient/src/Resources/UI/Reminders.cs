namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Reminders
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Reminders()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Reminders", typeof(Reminders).Assembly);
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

	internal static string SnoozeButtonLaterThisWeek => ResourceManager.GetString("SnoozeButtonLaterThisWeek", resourceCulture);
	internal static string SnoozeButtonLaterToday => ResourceManager.GetString("SnoozeButtonLaterToday", resourceCulture);
	internal static string SnoozeButtonNextWeek => ResourceManager.GetString("SnoozeButtonNextWeek", resourceCulture);
	internal static string SnoozeButtonPickDateAndTime => ResourceManager.GetString("SnoozeButtonPickDateAndTime", resourceCulture);
	internal static string SnoozeButtonSnooze => ResourceManager.GetString("SnoozeButtonSnooze", resourceCulture);
	internal static string SnoozeButtonThisWeekend => ResourceManager.GetString("SnoozeButtonThisWeekend", resourceCulture);
	internal static string SnoozeButtonTomorrow => ResourceManager.GetString("SnoozeButtonTomorrow", resourceCulture);
	internal static string SnoozeButtonUnsnooze => ResourceManager.GetString("SnoozeButtonUnsnooze", resourceCulture);
}

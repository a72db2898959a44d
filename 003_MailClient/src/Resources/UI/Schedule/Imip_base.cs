/*
 * Supplies localized recurrence, status and organizer texts from the embedded resource set
 * "MailClient.Resources.UI.Schedule.Imip_base". Each static getter calls GetString on one
 * ResourceManager that is created on first use, passing the class-wide culture override. The
 * override is shared by all callers, so setting it changes the language of every later lookup made
 * through this class.
 */
namespace MailClient.Resources.UI.Schedule;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Imip_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null by default, which makes each lookup use the current thread's UI culture.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Imip_base()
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
				// The base name includes the Schedule segment of the namespace, so it only matches
				// resources embedded under that qualified name in this class's assembly.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Schedule.Imip_base", typeof(Imip_base).Assembly);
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
		// The new value is used by the next lookup; strings read earlier are not updated.
		set => resourceCulture = value;
	}

	/// <summary>
	/// Looks the key up again on every read; GetString gives back null when no matching entry
	/// exists in any culture on the fallback path.
	/// </summary>
	internal static string Accepted => ResourceManager.GetString("Accepted", resourceCulture);
	internal static string Daily => ResourceManager.GetString("Daily", resourceCulture);
	internal static string Declined => ResourceManager.GetString("Declined", resourceCulture);
	internal static string Due => ResourceManager.GetString("Due", resourceCulture);
	internal static string EveryDay => ResourceManager.GetString("EveryDay", resourceCulture);
	internal static string EveryDayOfMonth => ResourceManager.GetString("EveryDayOfMonth", resourceCulture);
	/// <summary>
	/// EveryDayOfMonth2 is its own key, separate from EveryDayOfMonth, and needs its own entry in
	/// each translation.
	/// </summary>
	internal static string EveryDayOfMonth2 => ResourceManager.GetString("EveryDayOfMonth2", resourceCulture);
	internal static string EveryDays => ResourceManager.GetString("EveryDays", resourceCulture);
	internal static string EveryLastDayOfMonth => ResourceManager.GetString("EveryLastDayOfMonth", resourceCulture);
	internal static string EveryMonths => ResourceManager.GetString("EveryMonths", resourceCulture);
	internal static string EveryWeeks => ResourceManager.GetString("EveryWeeks", resourceCulture);
	internal static string EveryYears => ResourceManager.GetString("EveryYears", resourceCulture);
	internal static string Hourly => ResourceManager.GetString("Hourly", resourceCulture);
	internal static string Minutely => ResourceManager.GetString("Minutely", resourceCulture);
	internal static string Monthly => ResourceManager.GetString("Monthly", resourceCulture);
	internal static string Organizer => ResourceManager.GetString("Organizer", resourceCulture);
	internal static string OrganizerIsNotEmailAddress => ResourceManager.GetString("OrganizerIsNotEmailAddress", resourceCulture);
	internal static string OrganizerNotSpecified => ResourceManager.GetString("OrganizerNotSpecified", resourceCulture);
	internal static string ProposeNewTime => ResourceManager.GetString("ProposeNewTime", resourceCulture);
	internal static string ProposeNewTimeEventNotFound => ResourceManager.GetString("ProposeNewTimeEventNotFound", resourceCulture);
	internal static string Recurs => ResourceManager.GetString("Recurs", resourceCulture);
	internal static string Secondly => ResourceManager.GetString("Secondly", resourceCulture);
	internal static string Start => ResourceManager.GetString("Start", resourceCulture);
	internal static string Weekly => ResourceManager.GetString("Weekly", resourceCulture);
	internal static string Yearly => ResourceManager.GetString("Yearly", resourceCulture);
}

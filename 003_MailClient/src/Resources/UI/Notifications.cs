/*
 * Maps notification texts, such as button captions, titles and update and reminder messages, to
 * static properties that fetch localized strings from the embedded resource set
 * "MailClient.Resources.UI.Notifications". One lazily created ResourceManager serves all
 * properties, and one static culture field, shared by all threads, selects the language. No step
 * has to come first: the first property read creates the manager. Results are not stored in this
 * class, so a Culture change made at runtime shows up on the next read without a restart.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Notifications
{
	/// <summary>
	/// Lazily created manager shared by every property; null only until the ResourceManager getter
	/// first runs.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Optional language override; leaving it null makes each lookup follow the current thread's UI
	/// culture, so different threads can get different languages.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Notifications()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// A reference check on the field decides whether the manager still has to be built;
			// after the first call this branch is skipped.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The base name must equal the manifest name of the embedded resources in this
				// class's assembly; if they differ, GetString throws
				// MissingManifestResourceException instead of returning a string.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Notifications", typeof(Notifications).Assembly);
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
		// Assigning a culture such as fr-FR makes lookups try fr-FR, then fr, then the neutral
		// resources; assigning null goes back to the thread's UI culture.
		set => resourceCulture = value;
	}

	/// <summary>
	/// The literal key must match the resource entry exactly, including case; a key missing in
	/// every culture in the fallback chain makes the property return null.
	/// </summary>
	internal static string Accept => ResourceManager.GetString("Accept", resourceCulture);
	internal static string Activation => ResourceManager.GetString("Activation", resourceCulture);
	internal static string ActivationKeyDetected => ResourceManager.GetString("ActivationKeyDetected", resourceCulture);
	internal static string ActivationKeyReceived => ResourceManager.GetString("ActivationKeyReceived", resourceCulture);
	internal static string Authorization => ResourceManager.GetString("Authorization", resourceCulture);
	internal static string AuthorizationTitle => ResourceManager.GetString("AuthorizationTitle", resourceCulture);
	internal static string BackupFinished => ResourceManager.GetString("BackupFinished", resourceCulture);
	internal static string ChatChannelMessage => ResourceManager.GetString("ChatChannelMessage", resourceCulture);
	internal static string Decline => ResourceManager.GetString("Decline", resourceCulture);
	internal static string Delete => ResourceManager.GetString("Delete", resourceCulture);
	internal static string Dismiss => ResourceManager.GetString("Dismiss", resourceCulture);
	internal static string Flag => ResourceManager.GetString("Flag", resourceCulture);
	internal static string IMMessage => ResourceManager.GetString("IMMessage", resourceCulture);
	internal static string IMStatus => ResourceManager.GetString("IMStatus", resourceCulture);
	internal static string IMStatusChangeTo => ResourceManager.GetString("IMStatusChangeTo", resourceCulture);
	internal static string IncomingFile => ResourceManager.GetString("IncomingFile", resourceCulture);
	internal static string IncomingMail => ResourceManager.GetString("IncomingMail", resourceCulture);
	internal static string Later => ResourceManager.GetString("Later", resourceCulture);
	internal static string MigrationTitle => ResourceManager.GetString("MigrationTitle", resourceCulture);
	internal static string MoreInfo => ResourceManager.GetString("MoreInfo", resourceCulture);
	internal static string No => ResourceManager.GetString("No", resourceCulture);
	internal static string Postpone => ResourceManager.GetString("Postpone", resourceCulture);
	internal static string PreviousVersion => ResourceManager.GetString("PreviousVersion", resourceCulture);
	internal static string Reminder => ResourceManager.GetString("Reminder", resourceCulture);
	internal static string Reply => ResourceManager.GetString("Reply", resourceCulture);
	internal static string ServerSettings => ResourceManager.GetString("ServerSettings", resourceCulture);
	internal static string Snooze => ResourceManager.GetString("Snooze", resourceCulture);
	internal static string SnoozedMailSubjectPrefix => ResourceManager.GetString("SnoozedMailSubjectPrefix", resourceCulture);
	internal static string Telemetry => ResourceManager.GetString("Telemetry", resourceCulture);
	internal static string TelemetryMessage => ResourceManager.GetString("TelemetryMessage", resourceCulture);
	/// <summary>
	/// Properties are resolved by key name, so their order here has no effect on the lookup.
	/// </summary>
	internal static string AuthorizationDescription => ResourceManager.GetString("AuthorizationDescription", resourceCulture);
	internal static string YouHaveNewReminders => ResourceManager.GetString("YouHaveNewReminders", resourceCulture);
	internal static string NewRemindersAndMore => ResourceManager.GetString("NewRemindersAndMore", resourceCulture);
	internal static string TelemetryTitle => ResourceManager.GetString("TelemetryTitle", resourceCulture);
	internal static string TouchInput => ResourceManager.GetString("TouchInput", resourceCulture);
	internal static string TouchMessage => ResourceManager.GetString("TouchMessage", resourceCulture);
	internal static string TypeResponse => ResourceManager.GetString("TypeResponse", resourceCulture);
	internal static string UnsnoozedMail => ResourceManager.GetString("UnsnoozedMail", resourceCulture);
	internal static string UpdateMessage => ResourceManager.GetString("UpdateMessage", resourceCulture);
	internal static string UpdateNow => ResourceManager.GetString("UpdateNow", resourceCulture);
	internal static string Updates => ResourceManager.GetString("Updates", resourceCulture);
	internal static string UpdateTitle => ResourceManager.GetString("UpdateTitle", resourceCulture);
	internal static string WatchForReply => ResourceManager.GetString("WatchForReply", resourceCulture);
	internal static string Yes => ResourceManager.GetString("Yes", resourceCulture);
	/// <summary>
	/// Like every property here, it reads the current culture at call time and does not cache the
	/// result.
	/// </summary>
	internal static string YouHaveNewEmails => ResourceManager.GetString("YouHaveNewEmails", resourceCulture);
}

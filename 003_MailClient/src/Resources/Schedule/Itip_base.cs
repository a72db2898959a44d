/*
 * Serves localized subject lines and error messages for scheduling replies and requests through
 * static properties. Each property looks up its key via a ResourceManager built on first access
 * from the "MailClient.Resources.Schedule.Itip_base" embedded resources, using the culture set
 * through Culture or, while that is null, the thread's UI culture.
 */
namespace MailClient.Resources.Schedule;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Itip_base
{
	/// <summary>
	/// Created lazily and shared by all properties of this class.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Null until Culture is set, so lookups follow CurrentUICulture.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Itip_base()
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
				// A wrong base name surfaces as MissingManifestResourceException on the first
				// GetString, not at construction.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Schedule.Itip_base", typeof(Itip_base).Assembly);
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

	/// <summary>
	/// Each reply kind has its own key, and the subject is returned as stored. Inserting any event
	/// details is up to the caller.
	/// </summary>
	internal static string AttendeeReplyAcceptSubject => ResourceManager.GetString("AttendeeReplyAcceptSubject", resourceCulture);
	internal static string AttendeeReplyCompletedSubject => ResourceManager.GetString("AttendeeReplyCompletedSubject", resourceCulture);
	internal static string AttendeeReplyCounterSubject => ResourceManager.GetString("AttendeeReplyCounterSubject", resourceCulture);
	internal static string AttendeeReplyDeclineSubject => ResourceManager.GetString("AttendeeReplyDeclineSubject", resourceCulture);
	internal static string AttendeeReplyInProcessSubject => ResourceManager.GetString("AttendeeReplyInProcessSubject", resourceCulture);
	internal static string AttendeeReplyRefreshSubject => ResourceManager.GetString("AttendeeReplyRefreshSubject", resourceCulture);
	internal static string AttendeeReplyTentativeSubject => ResourceManager.GetString("AttendeeReplyTentativeSubject", resourceCulture);
	/// <summary>
	/// The two CannotSendiMIPMessage variants are separate entries, and the caller decides which
	/// one applies.
	/// </summary>
	internal static string CannotSendiMIPMessage => ResourceManager.GetString("CannotSendiMIPMessage", resourceCulture);
	internal static string CannotSendiMIPMessageNoOutbox => ResourceManager.GetString("CannotSendiMIPMessageNoOutbox", resourceCulture);
	internal static string OrganizerCancelSubject => ResourceManager.GetString("OrganizerCancelSubject", resourceCulture);
	internal static string OrganizerDeclineCounterSubject => ResourceManager.GetString("OrganizerDeclineCounterSubject", resourceCulture);
	internal static string OrganizerRequestSubject => ResourceManager.GetString("OrganizerRequestSubject", resourceCulture);
	internal static string OrganizerUpdateRequestSubject => ResourceManager.GetString("OrganizerUpdateRequestSubject", resourceCulture);
}

/*
 * Provides localized schedule strings, including invitation and cancellation prompts, attendee
 * change messages, recurring-item paste and shift choices, and status names, from the embedded
 * resource set "MailClient.Resources.UI.Schedule_base". Each static property calls GetString on
 * one lazily built ResourceManager and passes the shared culture override. Nothing has to be
 * called first: the first property read creates the manager. Because values are looked up again on
 * each read, a culture change takes effect immediately. The class is a separate resource set from
 * the one in the Schedule namespace, so keys with the same name in both can resolve to different
 * texts.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Schedule_base
{
	/// <summary>
	/// Filled on the first call to the ResourceManager getter and reused afterwards; until then it
	/// is null.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Static override shared by every thread and every property; null means the current thread's
	/// CurrentUICulture decides the language.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// Has no effect, since all lookups go through static members.
	/// </summary>
	internal Schedule_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// The manager is built only when the field is still null, so the resource set is
			// opened once, not once per property read.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The base name ends in Schedule_base and sits in the UI namespace, unlike the
				// similarly named class in the Schedule namespace; the two resolve to different
				// manifest resources, and a name with no match makes GetString throw
				// MissingManifestResourceException.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Schedule_base", typeof(Schedule_base).Assembly);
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
		// Setting, for example, de-AT makes lookups try de-AT, then de, then the neutral
		// resources, until a value for the key is found.
		set => resourceCulture = value;
	}

	/// <summary>
	/// The property name and the key string are the same here, but only the string literal is used
	/// for the lookup.
	/// </summary>
	internal static string AnInviteForThisItemShouldBeSentOut => ResourceManager.GetString("AnInviteForThisItemShouldBeSentOut", resourceCulture);
	internal static string AttendeeHasBeenAdded => ResourceManager.GetString("AttendeeHasBeenAdded", resourceCulture);
	internal static string AttendeeHasBeenRemoved => ResourceManager.GetString("AttendeeHasBeenRemoved", resourceCulture);
	internal static string AttendeesHaveBeenAdded => ResourceManager.GetString("AttendeesHaveBeenAdded", resourceCulture);
	internal static string AttendeeShouldBeSentAnInvite => ResourceManager.GetString("AttendeeShouldBeSentAnInvite", resourceCulture);
	internal static string CopyingClipboard => ResourceManager.GetString("CopyingClipboard", resourceCulture);
	internal static string DontSendCancellation => ResourceManager.GetString("DontSendCancellation", resourceCulture);
	internal static string DontSendInvite => ResourceManager.GetString("DontSendInvite", resourceCulture);
	internal static string DontSendProposal => ResourceManager.GetString("DontSendProposal", resourceCulture);
	internal static string DontSendUpdate => ResourceManager.GetString("DontSendUpdate", resourceCulture);
	internal static string EnterCommentTitle => ResourceManager.GetString("EnterCommentTitle", resourceCulture);
	internal static string Event => ResourceManager.GetString("Event", resourceCulture);
	internal static string Events => ResourceManager.GetString("Events", resourceCulture);
	internal static string ICalendarFile => ResourceManager.GetString("ICalendarFile", resourceCulture);
	internal static string MeetingAttendeesShouldBe => ResourceManager.GetString("MeetingAttendeesShouldBe", resourceCulture);
	internal static string MovingClipboard => ResourceManager.GetString("MovingClipboard", resourceCulture);
	/// <summary>
	/// The key is used exactly as spelled, so the resource entry must have the same spelling for a
	/// value to be found.
	/// </summary>
	internal static string OcurrencesOnly => ResourceManager.GetString("OcurrencesOnly", resourceCulture);
	internal static string PasteWholeSeries => ResourceManager.GetString("PasteWholeSeries", resourceCulture);
	internal static string PastingRecurring => ResourceManager.GetString("PastingRecurring", resourceCulture);
	internal static string SavingICalendarItem => ResourceManager.GetString("SavingICalendarItem", resourceCulture);
	internal static string ScheduleItemFileName => ResourceManager.GetString("ScheduleItemFileName", resourceCulture);
	internal static string ScheduleItemWasRemoved => ResourceManager.GetString("ScheduleItemWasRemoved", resourceCulture);
	internal static string ScheduleItemWasUpdated => ResourceManager.GetString("ScheduleItemWasUpdated", resourceCulture);
	internal static string SendCancellation => ResourceManager.GetString("SendCancellation", resourceCulture);
	internal static string SendInvite => ResourceManager.GetString("SendInvite", resourceCulture);
	internal static string SendProposal => ResourceManager.GetString("SendProposal", resourceCulture);
	internal static string SendUpdate => ResourceManager.GetString("SendUpdate", resourceCulture);
	internal static string ShiftingRecurring => ResourceManager.GetString("ShiftingRecurring", resourceCulture);
	internal static string ShiftingRecurringText => ResourceManager.GetString("ShiftingRecurringText", resourceCulture);
	internal static string ShiftNo => ResourceManager.GetString("ShiftNo", resourceCulture);
	internal static string ShiftYes => ResourceManager.GetString("ShiftYes", resourceCulture);
	/// <summary>
	/// The Status keys are independent entries; each returns null on its own if the current culture
	/// chain lacks it.
	/// </summary>
	internal static string StatusCancelled => ResourceManager.GetString("StatusCancelled", resourceCulture);
	internal static string StatusCompleted => ResourceManager.GetString("StatusCompleted", resourceCulture);
	internal static string StatusConfirmed => ResourceManager.GetString("StatusConfirmed", resourceCulture);
	internal static string StatusInProcess => ResourceManager.GetString("StatusInProcess", resourceCulture);
	internal static string StatusNeedsAction => ResourceManager.GetString("StatusNeedsAction", resourceCulture);
	internal static string StatusTentative => ResourceManager.GetString("StatusTentative", resourceCulture);
	internal static string Task => ResourceManager.GetString("Task", resourceCulture);
	internal static string Tasks => ResourceManager.GetString("Tasks", resourceCulture);
	internal static string TheAttendeeShouldBeSent => ResourceManager.GetString("TheAttendeeShouldBeSent", resourceCulture);
	internal static string TheOrganizerShouldBeInformed => ResourceManager.GetString("TheOrganizerShouldBeInformed", resourceCulture);
	internal static string ToInformNewOrExistingAttendees => ResourceManager.GetString("ToInformNewOrExistingAttendees", resourceCulture);
	internal static string WholeSeries => ResourceManager.GetString("WholeSeries", resourceCulture);
	internal static string WithComment => ResourceManager.GetString("WithComment", resourceCulture);
	internal static string YouMayProposeChanges => ResourceManager.GetString("YouMayProposeChanges", resourceCulture);
	/// <summary>
	/// Looked up again on each read, like every other property in this class.
	/// </summary>
	internal static string YourParticipationStatus => ResourceManager.GetString("YourParticipationStatus", resourceCulture);
}

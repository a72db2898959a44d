using MailClient.Storage.Schedule;

namespace MailClient.Schedule.Attendee;

/// <summary>
/// An attendee of an event or task (iCalendar ATTENDEE): who, in what role, how they answered.
/// Immutable; the With methods return changed copies.
/// </summary>
public sealed class Attendee : IEquatable<Attendee>
{
	public Attendee(string? commonName, Uri attendeeAddress, AttendeeType attendeeType, AttendeeRole role, AttendeePartStatus partStatus,
		bool rsvp = false, Uri[]? delegateeUris = null, Uri[]? delegatorUris = null, Uri? sentBy = null,
		int replySequence = 0, DateTime replyTime = default)
	{
		DisplayName = commonName;
		AttendeeAddress = attendeeAddress;
		Type = attendeeType;
		Role = role;
		PartStatus = partStatus;
		Rsvp = rsvp;
		DelegatedTo = delegateeUris ?? Array.Empty<Uri>();
		DelegatedFrom = delegatorUris ?? Array.Empty<Uri>();
		SentBy = sentBy;
		ReplySequence = replySequence;
		ReplyTime = replyTime;
	}

	public Attendee(string? commonName, Uri attendeeAddress, AttendeeType attendeeType, AttendeeRole role, AttendeePartStatus partStatus,
		bool isRsvp, Uri[] delegateeUris, Uri[] delegatorUris, Uri? sentBy)
		: this(commonName, attendeeAddress, attendeeType, role, partStatus, isRsvp, delegateeUris, delegatorUris, sentBy, 0, default)
	{
	}

	/// <summary>The common name (CN), if any.</summary>
	public string? DisplayName { get; }

	/// <summary>The calendar-user address, usually a mailto URI.</summary>
	public Uri AttendeeAddress { get; }

	public AttendeeType Type { get; }

	public AttendeeRole Role { get; }

	public AttendeePartStatus PartStatus { get; }

	/// <summary>Whether a reply is expected (RSVP).</summary>
	public bool Rsvp { get; }

	/// <summary>Whom this attendee delegated to (DELEGATED-TO).</summary>
	public Uri[] DelegatedTo { get; }

	/// <summary>Who delegated to this attendee (DELEGATED-FROM).</summary>
	public Uri[] DelegatedFrom { get; }

	/// <summary>Who acts for this attendee (SENT-BY).</summary>
	public Uri? SentBy { get; }

	/// <summary>Who handles scheduling messages for this attendee (SCHEDULE-AGENT); null for the server.</summary>
	public ScheduleAgent? ScheduleAgent { get; private set; }

	/// <summary>The sequence number of the event version the attendee last replied to.</summary>
	public int ReplySequence { get; }

	/// <summary>When the attendee last replied.</summary>
	public DateTime ReplyTime { get; }

	public Attendee WithPartStatus(AttendeePartStatus partStatus)
		=> Copy(partStatus: partStatus);

	public Attendee WithSentBy(Uri? sentBy)
		=> Copy(sentBy: sentBy, replaceSentBy: true);

	public Attendee WithScheduleAgent(ScheduleAgent? scheduleAgent)
	{
		var copy = Copy();
		copy.ScheduleAgent = scheduleAgent;
		return copy;
	}

	private Attendee Copy(AttendeePartStatus? partStatus = null, Uri? sentBy = null, bool replaceSentBy = false)
		=> new(DisplayName, AttendeeAddress, Type, Role, partStatus ?? PartStatus, Rsvp, DelegatedTo, DelegatedFrom,
			replaceSentBy ? sentBy : SentBy, ReplySequence, ReplyTime) { ScheduleAgent = ScheduleAgent };

	public bool Equals(Attendee? other)
		=> other is not null
		   && Utils.UriCompare.UriEquals(AttendeeAddress, other.AttendeeAddress)
		   && DisplayName == other.DisplayName
		   && Equals(Type, other.Type) && Equals(Role, other.Role) && Equals(PartStatus, other.PartStatus)
		   && Rsvp == other.Rsvp && Utils.UriCompare.UriEquals(SentBy, other.SentBy) && ScheduleAgent == other.ScheduleAgent;

	public override bool Equals(object? obj) => Equals(obj as Attendee);

	public override int GetHashCode() => (AttendeeAddress?.OriginalString ?? string.Empty).ToLowerInvariant().GetHashCode();

	public override string ToString() => string.IsNullOrEmpty(DisplayName) ? AttendeeAddress?.ToString() ?? string.Empty : $"{DisplayName} <{AttendeeAddress}>";
}

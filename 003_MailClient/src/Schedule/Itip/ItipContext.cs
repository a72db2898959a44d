namespace MailClient.Schedule.Itip;

/// <summary>
/// What scheduling messages are processed against: the store that takes the objects, the calendar user
/// (name and address) they are processed for, who that user acts for, and whether they came by mail (iMIP).
/// </summary>
public class ItipContext
{
	public ItipContext(ItipStore store, string? userName, Uri userAddress, ItipContextFlags flags, Uri? onBehalfOf, bool imip)
	{
		Store = store;
		UserName = userName;
		UserAddress = userAddress;
		Flags = flags;
		OnBehalfOf = onBehalfOf;
		Imip = imip;
	}

	public ItipStore Store { get; }

	public string? UserName { get; }

	public Uri UserAddress { get; }

	public ItipContextFlags Flags { get; }

	/// <summary>The attendee the user answers for (a delegate's principal); null when the user answers for himself.</summary>
	public Uri? OnBehalfOf { get; }

	/// <summary>Whether the messages came by mail.</summary>
	public bool Imip { get; }

	/// <summary>The address whose attendee entry the user's answers change.</summary>
	public Uri AttendeeAddress => OnBehalfOf ?? UserAddress;
}

/*
 * Bit flags of a chat message held in a 64-bit value, one bit per flag from bit 0 up to bit 25, so
 * several combine with bitwise OR.
 */
namespace MailClient.IM;

/// <summary>Flags of a chat message: its direction, state and kind.</summary>
[Flags]
public enum IMFlags : long
{
	None = 0,
	Incoming = 1L << 0,
	Outgoing = 1L << 1,
	Read = 1L << 2,
	Sent = 1L << 3,
	Received = 1L << 4,
	Posted = 1L << 5,
	Saved = 1L << 6,
	Deleted = 1L << 7,
	Removed = 1L << 8,
	Edited = 1L << 9,
	Modified = 1L << 10,
	Hidden = 1L << 11,
	Starred = 1L << 12,
	ChatStarred = 1L << 13,
	Encrypted = 1L << 14,
	EndToEndEncrypted = 1L << 15,
	Plain = 1L << 16,
	System = 1L << 17,
	SingleLineText = 1L << 18,
	Thread = 1L << 19,
	ThreadRootInvisible = 1L << 20,
	IsArchive = 1L << 21,
	IsPlaceholder = 1L << 22,
	HideButtons = 1L << 23,
	Self = 1L << 24,
	IMPacket_TopicChanged = 1L << 25,
	/// <summary>
	/// These names are aliases: each shares the bit of the flag it is set to, so it tests equal to
	/// that flag.
	/// </summary>
	Inbound = Incoming,
	IncomingMessage = Incoming,
	Outbound = Outgoing,
	OutgoingMessage = Outgoing,
	FromMe = Outgoing,
	IMPacket_IsMyself = Self
}

namespace MailClient.Storage.Query;

/// <summary>
/// Bits that stored items report through their Flags field and that ItemFlagsQuery tests.
/// </summary>
[Flags]
public enum ItemFlags : ulong
{
	None = 0,
	Read = 1,
	Flagged = 2,
	IsFlagged = Flagged,
	Deleted = 4,
	HasAttachment = 8,
	HasAttachments = HasAttachment,
	Attachment = HasAttachment,
	Encrypted = 16,
	IsMessageEncrypted = Encrypted,
	Signed = 32,
	IsMessageSigned = Signed,
	Note = 64,
	HasNote = Note,
	TrackingPixel = 128,
	HasTrackingPixelsOrHyperlinks = TrackingPixel,
	Invitation = 256,
	ContainsInvitation = Invitation,
	IsWaitingReply = 512,
	WatchPopup = 1024,
	Completed = 2048,
	OnlineMeeting = 4096,
	Organized = 8192,
}

namespace MailClient.Common.UI;

/// <summary>
/// What a chat account (its protocol and server) supports.
/// </summary>
[Flags]
public enum IMAccountCapabilities
{
	None = 0,
	Contacts = 1 << 0,
	Channels = 1 << 1,
	CanDirectMessage = 1 << 2,
	ChangeStatus = 1 << 3,
	AccountPhysicalStatusMessage = 1 << 4,
	Attachments = 1 << 5,
	OneAttachmentSupported = 1 << 6,
	AtMentions = 1 << 7,
	HashChannels = 1 << 8,
	ArchiveMessages = 1 << 9,
	ImInline = 1 << 10,
	PrivateChannelNeedsCollaborator = 1 << 11,
	EnterpriseServer = 1 << 12,
	Slack = 1 << 13,
}

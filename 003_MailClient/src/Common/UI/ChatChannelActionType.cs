namespace MailClient.Common.UI;

/// <summary>
/// What a chat account lets the user do in a channel.
/// </summary>
[Flags]
public enum ChatChannelActionType
{
	None = 0,
	Create = 1 << 0,
	Rename = 1 << 1,
	Delete = 1 << 2,
	DeleteChannel = 1 << 3,
	Archive = 1 << 4,
	Unarchive = 1 << 5,
	Join = 1 << 6,
	Leave = 1 << 7,
	Invite = 1 << 8,
	InviteMember = 1 << 9,
	InviteUsers = 1 << 10,
	KickMember = 1 << 11,
	MuteChannel = 1 << 12,
	AddReaction = 1 << 13,
	RemindMe = 1 << 14,
	SaveMessage = 1 << 15,
	GetChannelExtendedData = 1 << 16,
	GetChannelCompleteDescription = 1 << 17,
	GetChannelWarningMessage = 1 << 18,
	BlockForDemoAccount = 1 << 19,
}

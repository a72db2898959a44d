/*
 * Kinds of chat tree nodes, whose captions are the member names split into words.
 */
namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Renaming a member changes the text shown on its nodes.
/// </summary>
public enum ChatSpecialFolderType
{
	Channels,
	Chat,
	ChatRoomFolder,
	ContactFolder,
	External,
	Favorites,
	GroupChatChannel,
	GuestFolder,
	JabberChannels,
	MultipleUsers,
	None,
	Personal,
	Premium,
	RocketChatChannels,
	Shared,
	Starred,
	Team,
	TeamChannels,
	Teams,
	Users,
	ZaltaVexChannels,
}

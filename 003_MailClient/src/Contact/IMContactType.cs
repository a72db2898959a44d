namespace MailClient.Contact;

/// <summary>What a chat contact is: a person, a group chat, a channel, a thread, ... (by service). Flags, so that
/// a filter can name several kinds.</summary>
[Flags]
public enum IMContactType
{
	Contact = 1 << 0,
	User = 1 << 1,
	People = 1 << 2,
	Personal = 1 << 3,
	Direct = 1 << 4,
	Uin = 1 << 5,
	Bot = 1 << 6,
	System = 1 << 7,
	MultiChat = 1 << 8,
	Conference = 1 << 9,
	Channel = 1 << 10,
	Thread = 1 << 11,
	Team = 1 << 12,
	TeamChannel = 1 << 13,
	TEAMS_CHANNEL = 1 << 14,
	Teams = 1 << 15,
	Slack = 1 << 16,
	SlackChannel = 1 << 17,
	RocketChat = 1 << 18,
	Jabber = 1 << 19,
	Interwave = 1 << 20,
	ZaltaVex = 1 << 21,
	ZALTAVEX_ROOM = 1 << 22,
	MATRIX_ROOM = 1 << 23,
	IMContactType_Chanell = 1 << 24,
	IMContactType_Group = 1 << 25,
	IMContactType_size = 1 << 26,
	Zaltavex = ZaltaVex
}

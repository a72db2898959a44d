namespace MailClient.UI;

/// <summary>
/// Kind of an instant-messaging contact or room. Flags, so that a filter can name several kinds.
/// </summary>
[Flags]
public enum IMContactType
{
	Contact = 1 << 0,
	Uin = 1 << 1,
	Personal = 1 << 2,
	People = 1 << 3,
	Bot = 1 << 4,
	System = 1 << 5,
	Direct = 1 << 6,
	Channel = 1 << 7,
	Thread = 1 << 8,
	Conference = 1 << 9,
	Team = 1 << 10,
	SlackChannel = 1 << 11,
	ZALTAVEX_ROOM = 1 << 12,
	MATRIX_ROOM = 1 << 13,
	TEAMS_CHANNEL = 1 << 14,
	Jabber = 1 << 15,
	Slack = 1 << 16,
	Teams = 1 << 17,
	RocketChat = 1 << 18,
	Zaltavex = 1 << 19,
	ZaltaVex = 1 << 20,
	Interwave = 1 << 21,
	IMContactType_Chanell = 1 << 22,
	IMContactType_Group = 1 << 23,
	IMContactType_size = 1 << 24,
}

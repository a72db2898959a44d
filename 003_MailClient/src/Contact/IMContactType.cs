namespace MailClient.Contact;

/// <summary>What a chat contact is: a person, a group chat, a channel, a thread, ... (by service).</summary>
public enum IMContactType
{
	Contact,
	User,
	People,
	Personal,
	Direct,
	Uin,
	Bot,
	System,
	MultiChat,
	Conference,
	Channel,
	Thread,
	Team,
	TeamChannel,
	TEAMS_CHANNEL,
	Teams,
	Slack,
	SlackChannel,
	RocketChat,
	Jabber,
	Interwave,
	ZaltaVex,
	ZALTAVEX_ROOM,
	MATRIX_ROOM,
	IMContactType_Chanell,
	IMContactType_Group,
	IMContactType_size,
	Zaltavex = ZaltaVex
}

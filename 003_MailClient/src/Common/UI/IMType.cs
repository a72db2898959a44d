namespace MailClient.Common.UI;

/// <summary>
/// The instant messaging network of a contact address or message.
/// </summary>
public enum IMType
{
	unknown = 0,
	ICQ,
	JABBER,
	JABBER_CIWS,
	SKYPE,
	Skype = SKYPE,
	SLACK,
	ONLINE_MEETING,
	ZALTAVEX_IQ,
}

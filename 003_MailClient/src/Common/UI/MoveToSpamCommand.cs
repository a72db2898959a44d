namespace MailClient.Common.UI;

/// <summary>
/// Moving messages to the junk folder.
/// </summary>
public static class MoveToSpamCommand
{
	/// <summary>
	/// Whether the sender's address or domain is also put on the block list. The names are
	/// aliases of these three choices.
	/// </summary>
	public enum MoveToSpamType
	{
		Move = 0,
		MoveToJunk = Move,
		MoveToSpam = Move,
		Normal = Move,
		Standard = Move,
		MoveAndBlacklistEmail = 1,
		MoveToJunkAndBlacklistEmail = MoveAndBlacklistEmail,
		MoveToSpamAndBlacklistSender = MoveAndBlacklistEmail,
		BlackListEmail = MoveAndBlacklistEmail,
		EmailBlock = MoveAndBlacklistEmail,
		MoveAndBlacklistDomain = 2,
		MoveToJunkAndBlacklistDomain = MoveAndBlacklistDomain,
		MoveToSpamAndBlacklistDomain = MoveAndBlacklistDomain,
		BlackListDomain = MoveAndBlacklistDomain,
		DomainBlock = MoveAndBlacklistDomain,
	}
}

namespace MailClient.Common.UI;

/// <summary>
/// Moving messages out of the junk folder to the inbox.
/// </summary>
public static class MoveOutFromSpamCommand
{
	/// <summary>
	/// Whether the sender's address or domain is also taken off the block list. The names are
	/// aliases of these three choices.
	/// </summary>
	public enum MoveToInboxType
	{
		Move = 0,
		MoveToInbox = Move,
		MoveAndRemoveBlacklistedEmail = 1,
		MoveToInboxAndRemoveBlacklistedEmail = MoveAndRemoveBlacklistedEmail,
		MoveAndRemoveBlacklistedDomain = 2,
		MoveToInboxAndRemoveBlacklistedDomain = MoveAndRemoveBlacklistedDomain,
	}
}

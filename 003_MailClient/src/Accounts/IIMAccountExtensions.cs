using MailClient.Common.UI;

namespace MailClient.Accounts;

/// <summary>What a chat account offers, read from its capabilities.</summary>
public static class IIMAccountExtensions
{
	/// <summary>Whether the account has channels (group conversations) besides direct chats.</summary>
	public static bool SupportsChannels(this IIMAccount account)
		=> account != null && account.Capabilities.HasFlag(IMAccountCapabilities.Channels);
}

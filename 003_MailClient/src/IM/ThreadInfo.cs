namespace MailClient.IM;

/// <summary>The replies of a chat thread: how many, by whom, when the last came, and whether the user follows it.</summary>
public class ThreadInfo
{
	public ThreadInfo(int replyCount, IReadOnlyList<string> replyUsers, DateTime lastReply, MailClient.Accounts.ChatNotificationsType subscription)
	{
		ReplyCount = replyCount;
		ReplyUsers = replyUsers;
		LastReply = lastReply;
		Subscription = subscription;
	}

	public int ReplyCount { get; }

	/// <summary>The ids of the users who replied.</summary>
	public IReadOnlyList<string> ReplyUsers { get; }

	/// <summary>When the last reply came (UTC); default when unknown.</summary>
	public DateTime LastReply { get; }

	/// <summary>Which new replies the user is notified of.</summary>
	public MailClient.Accounts.ChatNotificationsType Subscription { get; }
}

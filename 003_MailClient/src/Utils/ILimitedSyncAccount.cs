namespace MailClient.Utils;

/// <summary>An account that may keep only its recent messages in sync.</summary>
public interface ILimitedSyncAccount
{
	bool LimitedTimeSyncEnabled { get; }

	/// <summary>How far back messages are kept when the limit is on.</summary>
	TimeSpan LimitedSyncWindow { get; }
}

namespace MailClient.UI.Forms;

/// <summary>
/// A mail account whose folders are synchronized with a server.
/// </summary>
public interface ISynchronizableMailAccount
{
	/// <summary>
	/// Whether the mails of the account are classified on this computer while they are
	/// synchronized (null: the account leaves it to the application's default, which is on).
	/// </summary>
	bool? ClassifyOffline { get; }
}

/*
 * The three synchronization states a mail can be in.
 */
namespace MailClient.UI.Controls;

public enum MailSyncState
{
	Normal,
	PendingMove,
	Synchronized,
}

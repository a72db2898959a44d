/*
 * Kinds of change a NotifyCollectionChangedEventArgs reports; Reset means a whole-collection
 * change.
 */
namespace MailClient.Collections;

public enum NotifyCollectionChangedAction
{
	Add,
	Remove,
	Replace,
	Move,
	Reset
}

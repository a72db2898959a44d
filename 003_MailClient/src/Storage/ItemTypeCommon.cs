/*
 * Maps a stored item to its ItemType by its runtime type; conversations count as mail.
 */
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;

namespace MailClient.Storage;

/// <summary>
/// The kind of a stored item.
/// </summary>
public static class ItemTypeCommon
{
	/// <summary>
	/// Null and any type not listed fall to the discard arm, which gives ItemType.None.
	/// </summary>
	public static ItemType GetItemType(object? item) => item switch
	{
		MailItem or ConversationItem => ItemType.Mail,
		EventItem => ItemType.Event,
		TaskItem => ItemType.Task,
		ContactItem => ItemType.Contact,
		NoteItem => ItemType.Note,
		_ => ItemType.None,
	};
}

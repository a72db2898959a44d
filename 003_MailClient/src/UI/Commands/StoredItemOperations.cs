/*
 * Moves, deletes and changes the categories of stored items of mixed kinds. Move and Delete group
 * the items by folder and kind, then send each group through the folder's item list for that kind
 * (mails, events, tasks, contacts or notes). Kind supplies the grouping key, and any other type
 * makes those methods throw NotSupportedException. StoredItems turns loose objects into a list of
 * distinct stored items, leaving out ghost items, ready for these operations.
 */
using System.Linq;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;

namespace MailClient.UI.Commands;

/// <summary>
/// Moves, deletes and recategorizes stored items of any kind, through the item list of their
/// folder that matches their kind.
/// </summary>
public static class StoredItemOperations
{
	/// <summary>Moves the items (of any kinds and folders) into the target folder.</summary>
	public static void Move(IEnumerable<StoredItem> items, Folder target)
	{
		// Grouping by folder and kind lets each group go through one typed list in a single
		// MoveRange call: two mails and one event from one folder make two groups. Items with no
		// folder, or already in the target, are left out.
		foreach (var group in items.Where(i => i.Folder != null && !ReferenceEquals(i.Folder, target)).GroupBy(i => (i.Folder, Kind: Kind(i))))
		{
			var folder = group.Key.Folder;
			switch (group.Key.Kind)
			{
				case nameof(MailItem): folder.MailItems.MoveRange(group.Cast<MailItem>().ToList(), target); break;
				case nameof(EventItem): folder.EventItems.MoveRange(group.Cast<EventItem>().ToList(), target); break;
				case nameof(TaskItem): folder.TaskItems.MoveRange(group.Cast<TaskItem>().ToList(), target); break;
				case nameof(ContactItem): folder.ContactItems.MoveRange(group.Cast<ContactItem>().ToList(), target); break;
				case nameof(NoteItem): folder.NoteItems.MoveRange(group.Cast<NoteItem>().ToList(), target); break;
				// Kind returns the plain type name for any other kind, so it reaches this throw
				// after the groups handled before it were already moved.
				default: throw new NotSupportedException($"Items of type {group.First().GetType().Name} cannot be moved.");
			}
		}
	}

	/// <summary>Deletes the items for good.</summary>
	public static void Delete(IEnumerable<StoredItem> items)
	{
		// Same grouping as Move; items with no folder are skipped.
		foreach (var group in items.Where(i => i.Folder != null).GroupBy(i => (i.Folder, Kind: Kind(i))))
		{
			var folder = group.Key.Folder;
			switch (group.Key.Kind)
			{
				case nameof(MailItem): folder.MailItems.RemoveRange(group.Cast<MailItem>().ToList()); break;
				case nameof(EventItem): folder.EventItems.RemoveRange(group.Cast<EventItem>().ToList()); break;
				case nameof(TaskItem): folder.TaskItems.RemoveRange(group.Cast<TaskItem>().ToList()); break;
				case nameof(ContactItem): folder.ContactItems.RemoveRange(group.Cast<ContactItem>().ToList()); break;
				case nameof(NoteItem): folder.NoteItems.RemoveRange(group.Cast<NoteItem>().ToList()); break;
				default: throw new NotSupportedException($"Items of type {group.First().GetType().Name} cannot be deleted.");
			}
		}
	}

	public static void AddCategories(IEnumerable<StoredItem> items, IReadOnlyCollection<string> categories)
		=> ChangeCategories(items, categories, add: true);

	public static void RemoveCategories(IEnumerable<StoredItem> items, IReadOnlyCollection<string> categories)
		=> ChangeCategories(items, categories, add: false);

	private static void ChangeCategories(IEnumerable<StoredItem> items, IReadOnlyCollection<string> categories, bool add)
	{
		// Null or empty categories change nothing.
		if (categories == null || categories.Count == 0)
			return;
		foreach (var item in items)
		{
			// Items that need no change are skipped: on add, those that already have every
			// category; on remove, those that have none of them. Adding {A, B} to an item with
			// only A still updates it.
			if (add ? categories.All(item.CategoryNames.Contains) : !categories.Any(item.CategoryNames.Contains))
				continue;
			item.BeginUpdate();
			foreach (var category in categories)
			{
				if (add)
					item.CategoryNames.Add(category);
				else
					item.CategoryNames.Remove(category);
			}
			item.EndUpdate();
		}
	}

	/// <summary>
	/// Type patterns also match derived types, so a subclass of MailItem still maps to the MailItem
	/// case in Move and Delete.
	/// </summary>
	private static string Kind(StoredItem item) => item switch
	{
		MailItem => nameof(MailItem),
		EventItem => nameof(EventItem),
		TaskItem => nameof(TaskItem),
		ContactItem => nameof(ContactItem),
		NoteItem => nameof(NoteItem),
		_ => item.GetType().Name,
	};

	/// <summary>The stored items among the objects given (mails, events, ...).</summary>
	public static List<StoredItem> StoredItems(IEnumerable<object> items)
		=> (items ?? Enumerable.Empty<object>()).OfType<StoredItem>().Where(i => !i.IsGhost).Distinct().ToList();
}

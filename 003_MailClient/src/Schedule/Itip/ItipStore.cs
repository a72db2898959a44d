using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;

namespace MailClient.Schedule.Itip;

/// <summary>
/// The calendar store that iTIP messages are processed against: the items of the calendar (events)
/// or task list (tasks) folder that takes the scheduled objects.
/// </summary>
public class ItipStore
{
	private ItipStore(Folder folder, ItemType itemType)
	{
		Folder = folder;
		ItemType = itemType;
	}

	/// <summary>The folder whose items take the scheduled objects.</summary>
	public Folder Folder { get; }

	/// <summary>The kind of the scheduled objects (events or tasks).</summary>
	public ItemType ItemType { get; }

	public static implicit operator ItipStore(FolderItems<EventItem> items) => new ItipStore(items.Folder, ItemType.Event);

	public static implicit operator ItipStore(FolderItems<TaskItem> items) => new ItipStore(items.Folder, ItemType.Task);
}

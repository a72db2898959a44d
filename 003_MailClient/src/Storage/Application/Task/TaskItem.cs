using System.Drawing;
using MailClient.Schedule;
using MailClient.Schedule.Task;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Task;

/// <summary>
/// A stored task: a schedule item with completion, progress and the user's own status. Its due date is its end.
/// </summary>
public class TaskItem : ScheduleItem<TaskItem>, ITask, ITodoItem, MailClient.UI.Schedule.IItemCreation<TaskItem, MailClient.Storage.Schedule.Data.IScheduleRepositoryItem>
{
	DateTime completed = DateTime.MaxValue;
	int percentComplete;
	ScheduleStatus? userStatus;

	public TaskItem()
	{
	}

	public TaskItem(ITask task)
	{
		BeginUpdate();
		ItemSerializer.CopyProperties(task, this);
		ComponentUid = task.Uid;
		CategoryNames.UnionWith(task.CategoryNames);
		Attendees = task.Attendees.ToList();
		Attachments = task.Attachments.ToList();
		EndUpdate();
	}

	public TaskItem DataObject => this;

	/// <summary>When the task was completed (UTC), or MaxValue.</summary>
	[JsonProperty]
	public DateTime Completed { get => completed; set => Set(ref completed, value); }

	[JsonProperty]
	public int PercentComplete { get => percentComplete; set => Set(ref percentComplete, Math.Max(0, Math.Min(100, value))); }

	/// <summary>The status that the user gave the task (not started until given one).</summary>
	[JsonProperty]
	public ScheduleStatus UserStatus { get => userStatus ?? ScheduleStatus.NeedsAction; set => Set(ref userStatus, (ScheduleStatus?)value); }

	public bool IsCompleted
	{
		get => Completed != DateTime.MinValue && Completed != DateTime.MaxValue || PercentComplete >= 100;
		set
		{
			if (value == IsCompleted)
				return;
			BeginUpdate();
			Completed = value ? DateTime.UtcNow : DateTime.MaxValue;
			PercentComplete = value ? 100 : 0;
			EndUpdate();
		}
	}

	public DateTime Due => EndLocal;

	DateTime ITodoItem.Date2 => DateTime.MinValue;

	bool ITodoItem.DateOnly => End != DateTime.MinValue && End.TimeOfDay == TimeSpan.Zero;

	public Color PrimaryCategoryColor => Folder?.GetColor() ?? Color.Empty;

	public override ItemFlags QueryFlags => base.QueryFlags | (IsCompleted ? ItemFlags.Completed : 0);
}

using System.Linq;
using MailClient.Storage.Application.Task;

namespace MailClient.UI.UndoManager.Actions.TaskUndoActions;

/// <summary>
/// Undoes marking tasks complete (or not complete): each task gets back the completion date and
/// percentage it had before; redo applies the new ones again.
/// </summary>
public class TaskCompletionUndoAction : IUndoAction
{
	private readonly IReadOnlyList<(TaskItem Task, DateTime Completed, int Percent)> before;
	private readonly IReadOnlyList<(TaskItem Task, DateTime Completed, int Percent)> after;

	/// <summary>Takes the tasks' state before the change; call <see cref="CaptureAfter"/> once the change is made.</summary>
	public TaskCompletionUndoAction(string name, IEnumerable<TaskItem> tasks)
	{
		Name = name ?? string.Empty;
		before = tasks.Select(t => (t, t.Completed, t.PercentComplete)).ToList();
		after = before;
	}

	private TaskCompletionUndoAction(string name, IReadOnlyList<(TaskItem, DateTime, int)> before, IReadOnlyList<(TaskItem, DateTime, int)> after)
	{
		Name = name;
		this.before = before;
		this.after = after;
	}

	public string Name { get; }

	/// <summary>The same action with the tasks' current state as the state redo brings back.</summary>
	public TaskCompletionUndoAction CaptureAfter()
		=> new TaskCompletionUndoAction(Name, before, before.Select(b => (b.Task, b.Task.Completed, b.Task.PercentComplete)).ToList());

	public void Undo() => Apply(before);

	public void Redo() => Apply(after);

	private static void Apply(IEnumerable<(TaskItem Task, DateTime Completed, int Percent)> states)
	{
		foreach (var (task, completed, percent) in states)
		{
			task.BeginUpdate();
			task.Completed = completed;
			task.PercentComplete = percent;
			task.EndUpdate();
		}
	}

	public override string ToString() => Name;
}

namespace MailClient.Schedule.Task;

/// <summary>A task (to-do).</summary>
public interface ITask : IScheduleObject
{
	/// <summary>When the task was completed (UTC); MaxValue while it is not.</summary>
	DateTime Completed { get; }

	int PercentComplete { get; }

	/// <summary>How long the task takes.</summary>
	TimeSpan Duration { get; }
}

namespace MailClient.Scheduler;

/// <summary>A job the scheduler runs in the background once it is due.</summary>
public interface ISchedulerTask
{
	/// <summary>What the user is told the task is.</summary>
	string Name { get; }

	/// <summary>When the task is to run (local time).</summary>
	DateTime DueTime { get; }

	/// <summary>Does the job (on a worker thread); the token asks it to stop.</summary>
	void Execute(CancellationToken cancellationToken);
}

using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient.Scheduler;

/// <summary>
/// Runs background tasks when they are due, each on a worker thread, and lets them be cancelled.
/// Failures go to the status bar's error list.
/// </summary>
public sealed class Scheduler : IDisposable
{
	private sealed class RunningTask
	{
		public CancellationTokenSource Cancellation { get; } = new CancellationTokenSource();

		public Task Task { get; set; } = Task.CompletedTask;
	}

	private readonly GUIStatus status;
	private readonly object sync = new object();
	private readonly List<ISchedulerTask> waiting = new List<ISchedulerTask>();
	private readonly Dictionary<ISchedulerTask, RunningTask> running = new Dictionary<ISchedulerTask, RunningTask>();
	private readonly System.Threading.Timer timer;
	private bool disposed;

	public Scheduler(GUIStatus status)
	{
		this.status = status;
		timer = new System.Threading.Timer(_ => StartDueTasks(), null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
	}

	/// <summary>Adds a task; it starts at once when it is already due.</summary>
	public void ScheduleTask(ISchedulerTask task)
	{
		lock (sync)
			waiting.Add(task);
		StartDueTasks();
	}

	public bool IsTaskTypeRunning<T>() where T : ISchedulerTask
	{
		lock (sync)
			return running.Keys.Any(t => t is T);
	}

	/// <summary>Asks the running tasks of the type to stop and drops the waiting ones.</summary>
	public void BeginCancellingType<T>() where T : ISchedulerTask
	{
		lock (sync)
		{
			waiting.RemoveAll(t => t is T);
			foreach (var entry in running.Where(r => r.Key is T))
				entry.Value.Cancellation.Cancel();
		}
	}

	/// <summary>Waits until no task of the type runs any more.</summary>
	public void WaitUntilCancelled<T>() where T : ISchedulerTask
	{
		Task[] tasks;
		lock (sync)
			tasks = running.Where(r => r.Key is T).Select(r => r.Value.Task).ToArray();
		WaitAll(tasks, Timeout.InfiniteTimeSpan);
	}

	public ISchedulerTask[] GetCurrentlyRunningTasks()
	{
		lock (sync)
			return running.Keys.ToArray();
	}

	/// <summary>
	/// Whether the application may close: yes when no task runs, else when the user agrees to stop
	/// the running tasks (which are then stopped).
	/// </summary>
	public bool AskUserForCancellation()
	{
		ISchedulerTask[] tasks = GetCurrentlyRunningTasks();
		if (tasks.Length == 0)
			return true;
		string names = string.Join(", ", tasks.Select(t => t.Name));
		if (MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.Scheduler_base.CancelRunningTasks, names), Application.ProductName ?? BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return false;
		CancelAll(Timeout.InfiniteTimeSpan);
		return true;
	}

	private void StartDueTasks()
	{
		lock (sync)
		{
			if (disposed)
				return;
			DateTime now = DateTime.Now;
			foreach (ISchedulerTask task in waiting.Where(t => t.DueTime <= now).ToList())
			{
				waiting.Remove(task);
				var entry = new RunningTask();
				running[task] = entry;
				entry.Task = Task.Run(() => Run(task, entry));
			}
		}
	}

	private void Run(ISchedulerTask task, RunningTask entry)
	{
		try
		{
			task.Execute(entry.Cancellation.Token);
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			status.ReportException(ex);
		}
		finally
		{
			lock (sync)
				running.Remove(task);
			entry.Cancellation.Dispose();
		}
	}

	private void CancelAll(TimeSpan timeout)
	{
		Task[] tasks;
		lock (sync)
		{
			waiting.Clear();
			foreach (var entry in running.Values)
				entry.Cancellation.Cancel();
			tasks = running.Values.Select(r => r.Task).ToArray();
		}
		WaitAll(tasks, timeout);
	}

	private static void WaitAll(Task[] tasks, TimeSpan timeout)
	{
		try
		{
			Task.WaitAll(tasks, timeout);
		}
		catch (AggregateException)
		{
		}
	}

	/// <summary>Stops the timer and the running tasks (waiting for them a few seconds at most).</summary>
	public void Dispose()
	{
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
		}
		timer.Dispose();
		CancelAll(TimeSpan.FromSeconds(10));
	}
}

namespace MailClient.UI.Forms;

/// <summary>
/// A piece of work that runs while the user goes on, named by a text the window can show. It counts
/// as running from creation until it is disposed; <see cref="Running"/> lists those that run now.
/// </summary>
public class BackgroundTask : IDisposable
{
	private static readonly List<BackgroundTask> running = new List<BackgroundTask>();
	private bool disposed;

	public BackgroundTask(string text)
	{
		Text = text;
		lock (running)
		{
			running.Add(this);
		}
		RunningChanged?.Invoke(null, EventArgs.Empty);
	}

	/// <summary>What the task does, as shown to the user.</summary>
	public string Text { get; }

	/// <summary>The tasks that run now, oldest first.</summary>
	public static BackgroundTask[] Running
	{
		get
		{
			lock (running)
			{
				return running.ToArray();
			}
		}
	}

	/// <summary>Raised when a task starts or ends.</summary>
	public static event EventHandler? RunningChanged;

	public void Dispose()
	{
		if (disposed)
		{
			return;
		}
		disposed = true;
		lock (running)
		{
			running.Remove(this);
		}
		RunningChanged?.Invoke(null, EventArgs.Empty);
	}
}

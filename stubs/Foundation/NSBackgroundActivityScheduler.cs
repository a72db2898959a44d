// Stand-in for macOS Foundation's NSBackgroundActivityScheduler: runs background work on a thread
// pool timer, every Interval seconds when it repeats; deferred work runs again after a short delay.
namespace Foundation;

public class NSBackgroundActivityScheduler : NSObject
{
	private static readonly TimeSpan DeferDelay = TimeSpan.FromSeconds(10);
	private readonly object sync = new object();
	private Timer? timer;
	private Action<NSBackgroundActivityCompletionHandler>? block;
	private bool running;

	public NSBackgroundActivityScheduler(string identifier)
	{
		Identifier = identifier;
	}

	public string Identifier { get; }

	public NSQualityOfService QualityOfService { get; set; } = NSQualityOfService.Background;

	/// <summary>
	/// Seconds between runs.
	/// </summary>
	public double Interval { get; set; }

	public bool Repeats { get; set; }

	/// <summary>
	/// Whether the system asks running work to stop and resume later; the host never does.
	/// </summary>
	public bool ShouldDefer => false;

	/// <summary>
	/// Runs the block after Interval; the block reports its end through the completion handler.
	/// </summary>
	public void Schedule(Action<NSBackgroundActivityCompletionHandler> block)
	{
		lock (sync)
		{
			this.block = block;
			timer?.Dispose();
			timer = new Timer(_ => Run(), null, TimeSpan.FromSeconds(Math.Max(0, Interval)), Timeout.InfiniteTimeSpan);
		}
	}

	public void Invalidate()
	{
		lock (sync)
		{
			block = null;
			timer?.Dispose();
			timer = null;
		}
	}

	private void Run()
	{
		Action<NSBackgroundActivityCompletionHandler>? work;
		lock (sync)
		{
			if (block == null || running)
			{
				return;
			}
			work = block;
			running = true;
		}
		work(result =>
		{
			lock (sync)
			{
				running = false;
				if (block == null || timer == null)
				{
					return;
				}
				if (result == NSBackgroundActivityResult.Deferred)
				{
					timer.Change(DeferDelay, Timeout.InfiniteTimeSpan);
				}
				else if (Repeats)
				{
					timer.Change(TimeSpan.FromSeconds(Math.Max(0, Interval)), Timeout.InfiniteTimeSpan);
				}
			}
		});
	}
}

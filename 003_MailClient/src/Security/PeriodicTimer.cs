namespace MailClient.Security;

/// <summary>
/// A timer that is awaited tick by tick (as .NET 6's PeriodicTimer): WaitForNextTickAsync
/// completes with true at the next tick (or at once when a tick passed unobserved), and with
/// false once the timer is disposed. The period may be changed while it runs.
/// </summary>
public sealed class PeriodicTimer : IDisposable
{
	private readonly object sync = new object();
	private readonly Timer timer;
	private TimeSpan period;
	private bool disposed;
	private bool tickPending;
	private TaskCompletionSource<bool>? waiter;

	public PeriodicTimer(TimeSpan period)
	{
		if (period <= TimeSpan.Zero)
			throw new ArgumentOutOfRangeException(nameof(period));
		this.period = period;
		timer = new Timer(_ => Tick(), null, period, period);
	}

	public TimeSpan Period
	{
		get => period;
		set
		{
			if (value <= TimeSpan.Zero)
				throw new ArgumentOutOfRangeException(nameof(value));
			lock (sync)
			{
				period = value;
				if (!disposed)
					timer.Change(value, value);
			}
		}
	}

	/// <summary>Waits for the next tick; false when the timer was disposed.</summary>
	public Task<bool> WaitForNextTickAsync(CancellationToken cancellationToken = default)
	{
		lock (sync)
		{
			if (disposed)
				return Task.FromResult(false);
			if (tickPending)
			{
				tickPending = false;
				return Task.FromResult(true);
			}
			if (waiter != null)
				throw new InvalidOperationException("Only one wait at a time.");
			var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			waiter = tcs;
			if (cancellationToken.CanBeCanceled)
			{
				cancellationToken.Register(() =>
				{
					lock (sync)
					{
						if (waiter == tcs)
							waiter = null;
					}
					tcs.TrySetCanceled(cancellationToken);
				});
			}
			return tcs.Task;
		}
	}

	private void Tick()
	{
		TaskCompletionSource<bool>? toComplete;
		lock (sync)
		{
			if (disposed)
				return;
			toComplete = waiter;
			waiter = null;
			if (toComplete == null)
				tickPending = true;
		}
		toComplete?.TrySetResult(true);
	}

	public void Dispose()
	{
		TaskCompletionSource<bool>? toComplete;
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
			toComplete = waiter;
			waiter = null;
			timer.Dispose();
		}
		toComplete?.TrySetResult(false);
	}
}

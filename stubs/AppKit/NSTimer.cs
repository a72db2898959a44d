// Stand-in for macOS AppKit's NSTimer: a timer on the main run loop; it fires on the main thread.
using Foundation;

namespace AppKit;

public class NSTimer : NSObject
{
	private readonly Timer timer;
	private readonly Action<NSTimer> block;
	private readonly bool repeats;
	private bool valid = true;

	private NSTimer(TimeSpan interval, bool repeats, Action<NSTimer> block)
	{
		this.block = block;
		this.repeats = repeats;
		var period = interval < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : interval;
		timer = new Timer(_ => BeginInvokeOnMainThread(Fire), null, period, repeats ? period : Timeout.InfiniteTimeSpan);
	}

	public static NSTimer CreateScheduledTimer(TimeSpan interval, Action<NSTimer> block) => new NSTimer(interval, false, block);

	public static NSTimer CreateScheduledTimer(double seconds, Action<NSTimer> block) => new NSTimer(TimeSpan.FromSeconds(seconds), false, block);

	public static NSTimer CreateRepeatingScheduledTimer(double seconds, Action<NSTimer> block) => new NSTimer(TimeSpan.FromSeconds(seconds), true, block);

	/// <summary>
	/// Stops the timer; it does not fire again.
	/// </summary>
	public void Invalidate()
	{
		valid = false;
		timer.Dispose();
	}

	private void Fire()
	{
		if (!valid)
		{
			return;
		}
		if (!repeats)
		{
			Invalidate();
		}
		block(this);
	}
}

// Stand-in for the VisualEffects animation library's Animation: moves a property of a control (an
// effect) to a value over a time along an easing curve, on a background task that sets the value
// on the control's thread; with auto reverse it holds the value for a while, then moves it back.
using System.Windows.Forms;
using VisualEffects.Easing;

namespace VisualEffects.Animators;

public class Animation : IDisposable
{
	private const int FrameTime = 15;
	private readonly Control control;
	private readonly IEffect effect;
	private readonly EasingDelegate easing;
	private readonly int valueToReach;
	private readonly int animationDuration;
	private readonly int delay;
	private readonly bool autoReverse;
	private readonly int duration;
	private volatile bool paused;
	private volatile bool hide;
	private AnimationStatus? current;

	/// <param name="animationDuration">Milliseconds to reach the value (and to come back).</param>
	/// <param name="delay">Milliseconds before the animation starts.</param>
	/// <param name="duration">Milliseconds the value is held before going back, with auto reverse.</param>
	public Animation(Control control, IEffect effect, EasingDelegate easing, int valueToReach, int animationDuration, int delay = 0, bool autoReverse = false, int duration = 0)
	{
		this.control = control;
		this.effect = effect;
		this.easing = easing;
		this.valueToReach = valueToReach;
		this.animationDuration = animationDuration;
		this.delay = delay;
		this.autoReverse = autoReverse;
		this.duration = duration;
	}

	/// <summary>
	/// Raised when the animation ends, completed or cancelled, on the animation's thread.
	/// </summary>
	public event EventHandler<AnimationStatus>? Animated;

	public AnimationStatus Animate()
	{
		var status = new AnimationStatus(new CancellationTokenSource());
		current = status;
		var token = status.CancellationToken.Token;
		hide = false;
		Task.Run(async () =>
		{
			try
			{
				await Task.Delay(Math.Max(0, delay), token).ConfigureAwait(false);
				var original = OnControl(() => effect.GetCurrentValue(control));
				await Move(original, valueToReach, token).ConfigureAwait(false);
				if (autoReverse || hide)
				{
					await Hold(token).ConfigureAwait(false);
					await Move(valueToReach, original, token).ConfigureAwait(false);
				}
			}
			catch (Exception ex) when (ex is OperationCanceledException || ex is ObjectDisposedException || ex is InvalidOperationException)
			{
				// Cancelled, or the control went away.
			}
			finally
			{
				Animated?.Invoke(this, status);
			}
		});
		return status;
	}

	/// <summary>
	/// Stops the hold time from running out (e.g. while the mouse is over the control).
	/// </summary>
	public void PauseDelay() => paused = true;

	public void ResumeDelay() => paused = false;

	/// <summary>
	/// Stops the running animation.
	/// </summary>
	public void Dispose()
	{
		try
		{
			current?.CancellationToken.Cancel();
		}
		catch (ObjectDisposedException)
		{
		}
	}

	/// <summary>
	/// Ends the hold at once, so the value goes back.
	/// </summary>
	public void Hide() => hide = true;

	private async Task Hold(CancellationToken token)
	{
		var remaining = duration;
		while (!hide && (remaining > 0 || paused))
		{
			await Task.Delay(FrameTime, token).ConfigureAwait(false);
			if (!paused)
			{
				remaining -= FrameTime;
			}
		}
	}

	private async Task Move(int from, int to, CancellationToken token)
	{
		var start = DateTime.UtcNow;
		while (true)
		{
			token.ThrowIfCancellationRequested();
			var elapsed = Math.Min((DateTime.UtcNow - start).TotalMilliseconds, animationDuration);
			var value = (int)Math.Round(easing(elapsed, from, to - from, animationDuration));
			OnControl(() =>
			{
				effect.SetValue(control, from, to, value);
				return 0;
			});
			if (elapsed >= animationDuration)
			{
				return;
			}
			await Task.Delay(FrameTime, token).ConfigureAwait(false);
		}
	}

	private T OnControl<T>(Func<T> action)
	{
		if (control.IsDisposed)
		{
			throw new ObjectDisposedException(control.Name);
		}
		return control.IsHandleCreated && control.InvokeRequired ? (T)control.Invoke(action) : action();
	}
}

using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using VisualEffects.Easing;

namespace MailClient.UI.Controls;

/// <summary>
/// Drives one show-and-hide animation of a control on the UI thread: after delay ms the effect
/// moves from the control's current value to valueToReach in animationDuration ms, holds it for
/// duration ms (the hold can be paused, e.g. while the mouse is over the control), then, with
/// autoReverse, moves back to the starting value. Animated is raised once at the end.
/// </summary>
public class Animation : IDisposable
{
	private enum Phase
	{
		Delay,
		Forward,
		Hold,
		Reverse,
		Done,
	}

	private const int TimerInterval = 15;

	private readonly Control control;
	private readonly IAnimationEffect effect;
	private readonly EasingFunctions easing;
	private readonly int valueToReach;
	private readonly int animationDuration;
	private readonly int delay;
	private readonly bool autoReverse;
	private readonly int duration;

	private readonly Stopwatch phaseClock = new Stopwatch();
	private System.Windows.Forms.Timer? timer;
	private AnimationStatus? status;
	private Phase phase = Phase.Done;
	private int startValue;
	private int fromValue;
	private int holdElapsed;
	private bool holdPaused;

	public Animation(Control control, IAnimationEffect effect, EasingFunctions easing, int valueToReach, int animationDuration,
		int delay = 0, bool autoReverse = false, int duration = 0)
	{
		this.control = control;
		this.effect = effect;
		this.easing = easing;
		this.valueToReach = valueToReach;
		this.animationDuration = Math.Max(0, animationDuration);
		this.delay = Math.Max(0, delay);
		this.autoReverse = autoReverse;
		this.duration = Math.Max(0, duration);
	}

	/// <summary>
	/// Raised once when the animation has ended (finished, hidden or cancelled).
	/// </summary>
	public event EventHandler<AnimationStatus>? Animated;

	/// <summary>
	/// Starts the animation and returns its status; cancel the status' token to stop it.
	/// </summary>
	public AnimationStatus Animate()
	{
		Stop();
		status = new AnimationStatus(new CancellationTokenSource());
		startValue = effect.GetValue(control);
		holdElapsed = 0;
		holdPaused = false;
		timer = new System.Windows.Forms.Timer { Interval = TimerInterval };
		timer.Tick += Timer_Tick;
		EnterPhase(delay > 0 ? Phase.Delay : Phase.Forward);
		timer.Start();
		return status;
	}

	/// <summary>
	/// Stops counting the hold time until ResumeDelay.
	/// </summary>
	public void PauseDelay()
	{
		if (holdPaused)
			return;
		holdPaused = true;
		if (phase == Phase.Hold)
		{
			holdElapsed += (int)phaseClock.ElapsedMilliseconds;
			phaseClock.Reset();
		}
	}

	public void ResumeDelay()
	{
		if (!holdPaused)
			return;
		holdPaused = false;
		if (phase == Phase.Hold)
			phaseClock.Restart();
	}

	/// <summary>
	/// Ends the visible part at once: the control goes back to its starting value (animated when
	/// autoReverse is set) and the animation completes.
	/// </summary>
	public void Hide()
	{
		if (phase == Phase.Done)
			return;
		if (status != null)
			status.IsCompletedEarly = true;
		if (autoReverse && phase != Phase.Reverse)
			EnterPhase(Phase.Reverse);
		else if (!autoReverse)
			Finish();
	}

	private void EnterPhase(Phase next)
	{
		phase = next;
		fromValue = control.IsDisposed ? 0 : effect.GetValue(control);
		if (next == Phase.Hold && holdPaused)
			phaseClock.Reset();
		else
			phaseClock.Restart();
	}

	private void Timer_Tick(object? sender, EventArgs e)
	{
		if (control.IsDisposed || status == null || status.CancellationToken.IsCancellationRequested)
		{
			if (status != null)
				status.IsCompletedEarly = true;
			Finish();
			return;
		}

		int elapsed = (int)phaseClock.ElapsedMilliseconds;
		switch (phase)
		{
			case Phase.Delay:
				if (elapsed >= delay)
					EnterPhase(Phase.Forward);
				break;
			case Phase.Forward:
				if (Step(fromValue, valueToReach, elapsed))
					EnterPhase(Phase.Hold);
				break;
			case Phase.Hold:
				if (!holdPaused && holdElapsed + elapsed >= duration)
				{
					if (autoReverse)
						EnterPhase(Phase.Reverse);
					else
						Finish();
				}
				break;
			case Phase.Reverse:
				if (Step(fromValue, startValue, elapsed))
					Finish();
				break;
		}
	}

	/// <summary>
	/// Sets the value for the elapsed part of a move; true when the move is complete.
	/// </summary>
	private bool Step(int from, int to, int elapsed)
	{
		double progress = animationDuration == 0 ? 1 : Math.Min(1.0, (double)elapsed / animationDuration);
		effect.SetValue(control, from + (int)Math.Round((to - from) * Ease(progress)));
		return progress >= 1.0;
	}

	private double Ease(double progress)
	{
		switch (easing)
		{
			default:
				return progress;
		}
	}

	private void Finish()
	{
		if (phase == Phase.Done && timer == null)
			return;
		phase = Phase.Done;
		Stop();
		AnimationStatus? finished = status;
		if (finished != null)
			Animated?.Invoke(this, finished);
	}

	private void Stop()
	{
		if (timer != null)
		{
			timer.Stop();
			timer.Tick -= Timer_Tick;
			timer.Dispose();
			timer = null;
		}
		phaseClock.Reset();
	}

	public void Dispose()
	{
		phase = Phase.Done;
		Stop();
		status?.CancellationToken.Dispose();
		status = null;
	}
}

/*
 * Spins a tool strip button's image by drawing a rotated copy every 50 ms. Animate remembers the
 * button and its original image, then starts the timer. On each tick, NextFrame works out the
 * angle from the time since the start, swaps in a new bitmap and disposes the previous frame.
 * StopAnimaton stops the timer and puts the remembered image back. Dispose calls StopAnimaton
 * before it releases the timer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace MailClient.UI.Forms;

/// <summary>
/// Turns the picture of a tool bar item round while something runs (sending and receiving): one
/// turn per period, until stopped.
/// </summary>
public class RotationAnimator : Component
{
	private const int FrameInterval = 50;

	private readonly int period;
	private readonly Timer timer = new Timer { Interval = FrameInterval };
	private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton? item;
	private Image? original;
	private DateTime started;

	public RotationAnimator(IContainer container, int periodMilliseconds)
	{
		container?.Add(this);
		// Clamped to at least one frame, so a zero or negative period cannot divide by zero; for
		// example, 20 becomes 50.
		period = Math.Max(FrameInterval, periodMilliseconds);
		timer.Tick += (s, e) => NextFrame();
	}

	/// <summary>Starts turning the item's picture.</summary>
	public void Animate(MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripItem)
	{
		// Calling again for the button that is already turning does not restart it from angle
		// zero.
		if (item == toolStripItem && timer.Enabled)
			return;
		StopAnimaton();
		item = toolStripItem;
		original = toolStripItem?.Image;
		if (original == null)
			return;
		started = DateTime.UtcNow;
		timer.Start();
	}

	/// <summary>Stops turning and puts the original picture back.</summary>
	public void StopAnimaton()
	{
		timer.Stop();
		if (item != null && original != null)
		{
			var shown = item.Image;
			item.Image = original;
			if (shown != null && shown != original)
				shown.Dispose();
		}
		item = null;
		original = null;
	}

	private void NextFrame()
	{
		if (item == null || original == null)
			return;
		// The angle comes from the elapsed time modulo the period: with a period of 1000, 1250 ms
		// elapsed gives 250 * 360 / 1000 = 90 degrees.
		float angle = (float)((DateTime.UtcNow - started).TotalMilliseconds % period * 360.0 / period);
		var frame = new Bitmap(original.Width, original.Height);
		using (var g = Graphics.FromImage(frame))
		{
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			// Shifting to the centre before rotating turns the image about its middle instead of
			// its top-left corner.
			g.TranslateTransform(original.Width / 2f, original.Height / 2f);
			g.RotateTransform(angle);
			g.TranslateTransform(-original.Width / 2f, -original.Height / 2f);
			g.DrawImage(original, 0, 0, original.Width, original.Height);
		}
		var previous = item.Image;
		item.Image = frame;
		// The original image is never disposed here, because StopAnimaton puts it back on the
		// button.
		if (previous != null && previous != original)
			previous.Dispose();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			StopAnimaton();
			timer.Dispose();
		}
		base.Dispose(disposing);
	}
}

/*
 * Draws a busy wheel of twelve spokes in ForeColor. A WinForms timer moves the step every 80 ms
 * and repaints, and painting puts the darkest spoke at that step with fading spokes behind it. The
 * timer runs only while the control is visible, has a window handle and is not in the designer; it
 * stops when the handle is destroyed and is disposed with the control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// A spinning wheel shown while work is in progress. It spins while it is visible, in its
/// ForeColor.
/// </summary>
public class ControlWaiting : Control
{
	public enum ImageAlignmentType
	{
		Center,
		Left,
		BottomRight,
	}

	/// <summary>
	/// Number of spokes, and the length of the cycle: step always stays in 0..11.
	/// </summary>
	private const int SpokeCount = 12;
	private readonly System.Windows.Forms.Timer timer;
	private int step;
	private ImageAlignmentType imageAlignment = ImageAlignmentType.Center;

	public ControlWaiting()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		timer = new System.Windows.Forms.Timer { Interval = 80 };
		timer.Tick += (s, e) =>
		{
			// Wraps the step, so 11 goes back to 0.
			step = (step + 1) % SpokeCount;
			Invalidate();
		};
	}

	[DefaultValue(ImageAlignmentType.Center)]
	public ImageAlignmentType ImageAlignment
	{
		get => imageAlignment;
		set
		{
			imageAlignment = value;
			Invalidate();
		}
	}

	[DefaultValue(true)]
	public bool ShowInAutomationContentView { get; set; } = true;

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		UpdateTimer();
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		UpdateTimer();
	}

	protected override void OnHandleDestroyed(EventArgs e)
	{
		timer.Stop();
		base.OnHandleDestroyed(e);
	}

	/// <summary>
	/// Called on both visibility and handle creation, since either one can come last.
	/// </summary>
	private void UpdateTimer()
	{
		// Spins only while the wheel can be seen.
		if (Visible && IsHandleCreated && !DesignMode)
			timer.Start();
		else
			timer.Stop();
	}

	/// <summary>
	/// The wheel is a square whose side is the client's shorter side. For a 100x40 client, size is
	/// 40: Center gives x 30, Left gives x 0, BottomRight gives x 60.
	/// </summary>
	private Rectangle GetWheelBounds()
	{
		Rectangle client = ClientRectangle;
		int size = Math.Min(client.Width, client.Height);
		switch (imageAlignment)
		{
			case ImageAlignmentType.Left:
				return new Rectangle(client.Left, client.Top + (client.Height - size) / 2, size, size);
			case ImageAlignmentType.BottomRight:
				return new Rectangle(client.Right - size, client.Bottom - size, size, size);
			default:
				return new Rectangle(client.Left + (client.Width - size) / 2, client.Top + (client.Height - size) / 2, size, size);
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Rectangle bounds = GetWheelBounds();
		// Below 4 pixels, no spokes are drawn.
		if (bounds.Width < 4)
			return;

		e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		// Worked for a width of 40: radius 20, spokes run from 9 to 18, pen width 4.
		float center = bounds.Width / 2f;
		float inner = center * 0.45f;
		float outer = center * 0.9f;
		float thickness = Math.Max(1.5f, bounds.Width / 10f);
		for (int i = 0; i < SpokeCount; i++)
		{
			// The spoke at the current step is the darkest; the ones behind it fade out.
			int age = (step - i + SpokeCount) % SpokeCount;
			// Age 0 gives alpha 255. Age 11 gives 255 - 2200/12 = 72, using integer division.
			int alpha = 255 - age * 200 / SpokeCount;
			// Spoke i sits at i times 30 degrees, starting at three o'clock and turning clockwise,
			// because screen y points down.
			double angle = i * 2 * Math.PI / SpokeCount;
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			// Scales by ForeColor's own alpha, so a ForeColor with alpha 128 draws its newest
			// spoke at 128.
			using (Pen pen = new Pen(Color.FromArgb(alpha * ForeColor.A / 255, ForeColor), thickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
			{
				e.Graphics.DrawLine(pen,
					bounds.X + center + cos * inner, bounds.Y + center + sin * inner,
					bounds.X + center + cos * outer, bounds.Y + center + sin * outer);
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			timer.Dispose();
		base.Dispose(disposing);
	}
}

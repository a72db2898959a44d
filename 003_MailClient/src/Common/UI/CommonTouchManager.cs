using System.Drawing;
using System.Runtime.InteropServices;

namespace MailClient.Common.UI;

/// <summary>
/// Touch input mode: when it is on, touch targets (splitters, rows, paddings) are made larger.
/// </summary>
public static class CommonTouchManager
{
	private const int SM_MAXIMUMTOUCHES = 95;

	private static bool touchInputEnabled;

	/// <summary>
	/// Raised after TouchInputEnabled changed.
	/// </summary>
	public static event EventHandler TouchInputEnabledChanged;

	/// <summary>
	/// How much larger touch targets are in touch mode.
	/// </summary>
	public static float TouchInputScaleFactor => 1.5f;

	/// <summary>
	/// The factor for targets that are already large enough to need less growth (rows).
	/// </summary>
	public static float TouchInputScaleFactorSmall => 1.25f;

	/// <summary>
	/// The number of touch points the digitizer supports (0 when there is none or the system does
	/// not tell).
	/// </summary>
	public static int MaximumTouches => RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? GetSystemMetrics(SM_MAXIMUMTOUCHES) : 0;

	/// <summary>
	/// Whether the computer has touch input, so that the touch mode is offered.
	/// </summary>
	public static bool TouchInputSupport => MaximumTouches > 0;

	public static bool TouchInputEnabled
	{
		get => touchInputEnabled;
		set
		{
			if (touchInputEnabled == value)
			{
				return;
			}
			touchInputEnabled = value;
			TouchInputEnabledChanged?.Invoke(null, EventArgs.Empty);
		}
	}

	public static int TouchScale(int value)
	{
		return touchInputEnabled ? (int)Math.Round(value * TouchInputScaleFactor) : value;
	}

	public static Size TouchScale(Size size)
	{
		return new Size(TouchScale(size.Width), TouchScale(size.Height));
	}

	public static int TouchScaleSmall(int value)
	{
		return touchInputEnabled ? (int)Math.Round(value * TouchInputScaleFactorSmall) : value;
	}

	[DllImport("user32.dll")]
	private static extern int GetSystemMetrics(int index);
}

using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A progress bar that can also show an ongoing operation of unknown length (infinite progress).
/// </summary>
public class ControlProgressBar : ProgressBar
{
	/// <summary>
	/// True when the theme sets the bar's background colour.
	/// </summary>
	[DefaultValue(true)]
	public bool UseThemedBackColor { get; set; } = true;

	/// <summary>
	/// Shows a running bar until StopInfiniteProgress.
	/// </summary>
	public void StartInfiniteProgress()
	{
		Style = ProgressBarStyle.Marquee;
		MarqueeAnimationSpeed = 30;
	}

	/// <summary>
	/// Shows the bar's Value again.
	/// </summary>
	public void StopInfiniteProgress()
	{
		MarqueeAnimationSpeed = 0;
		Style = ProgressBarStyle.Continuous;
	}

	/// <summary>
	/// Whether the bar shows infinite progress (between StartInfiniteProgress and StopInfiniteProgress).
	/// </summary>
	[Browsable(false)]
	public bool InfiniteOperationActive => Style == ProgressBarStyle.Marquee;
}

using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlScrollbar;

/// <summary>
/// Themed vertical scroll bar with a fractional value (for smooth scrolling), slim or system
/// style, and mouse-wheel input forwarded from the view it scrolls.
/// </summary>
public class ControlScrollBar : VScrollBar
{
	private double doubleValue;
	private bool useSlimStyle;
	private bool useSystemStyle = true;

	/// <summary>
	/// The position with its fraction; Value is its rounded, clamped part. It may lie outside
	/// Minimum..Maximum while the view is scrolled past a stop.
	/// </summary>
	[Browsable(false)]
	public double DoubleValue
	{
		get => doubleValue;
		set
		{
			doubleValue = value;
			int rounded = (int)Math.Round(value);
			base.Value = Math.Max(Minimum, Math.Min(Maximum, rounded));
		}
	}

	protected override void OnValueChanged(EventArgs e)
	{
		// A value set through Value (or by the user) drops the fraction.
		if ((int)Math.Round(doubleValue) != Value)
			doubleValue = Value;
		base.OnValueChanged(e);
	}

	/// <summary>
	/// Hides the bar while it is not in use (overlay scroll bars).
	/// </summary>
	[DefaultValue(false)]
	public bool AutoHide { get; set; }

	/// <summary>
	/// The narrow overlay style.
	/// </summary>
	[DefaultValue(false)]
	public bool UseSlimStyle
	{
		get => useSlimStyle;
		set
		{
			useSlimStyle = value;
			UpdateWidth();
		}
	}

	/// <summary>
	/// The platform's own scroll bar style.
	/// </summary>
	[DefaultValue(true)]
	public bool UseSystemStyle
	{
		get => useSystemStyle;
		set
		{
			useSystemStyle = value;
			UpdateWidth();
		}
	}

	private void UpdateWidth()
	{
		if (Dock == DockStyle.Left || Dock == DockStyle.Right || Dock == DockStyle.None)
			Width = useSlimStyle && !useSystemStyle ? Math.Max(6, SystemInformation.VerticalScrollBarWidth / 2) : SystemInformation.VerticalScrollBarWidth;
	}

	/// <summary>
	/// Scrolls by a mouse wheel turn received by the scrolled view: three lines a notch.
	/// </summary>
	public void OnForwardedMouseWheel(MouseEventArgs e)
	{
		OnForwardedMouseWheel(e, SystemInformation.MouseWheelScrollLines, 1);
	}

	/// <summary>
	/// Scrolls by a mouse wheel turn received by the scrolled view, by the given number of
	/// small changes a notch and at least minimumSteps in the turn's direction.
	/// </summary>
	public void OnForwardedMouseWheel(MouseEventArgs e, int linesPerNotch, int minimumSteps)
	{
		if (e.Delta == 0 || !Enabled)
			return;
		int steps = e.Delta * linesPerNotch / 120;
		if (Math.Abs(steps) < minimumSteps)
			steps = Math.Sign(e.Delta) * minimumSteps;
		int oldValue = Value;
		int top = Math.Max(Minimum, Maximum - LargeChange + 1);
		int newValue = Math.Max(Minimum, Math.Min(top, oldValue - steps * SmallChange));
		if (newValue == oldValue)
			return;
		ScrollEventType type = steps > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
		DoubleValue = newValue;
		OnScroll(new ScrollEventArgs(type, oldValue, newValue, ScrollOrientation.VerticalScroll));
		OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, newValue, newValue, ScrollOrientation.VerticalScroll));
	}
}

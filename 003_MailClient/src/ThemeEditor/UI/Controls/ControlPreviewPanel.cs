using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Controls;

/// <summary>
/// The panel the visualizers of the theme editor show their controls in; it can draw a border
/// around them.
/// </summary>
public class ControlPreviewPanel : Panel
{
	private bool drawBorder;

	public ControlPreviewPanel()
	{
		DoubleBuffered = true;
		AutoScroll = true;
	}

	/// <summary>
	/// Draws a border around the shown controls.
	/// </summary>
	[DefaultValue(false)]
	public bool DrawBorder
	{
		get => drawBorder;
		set
		{
			drawBorder = value;
			Invalidate();
		}
	}

	protected override void OnControlAdded(ControlEventArgs e)
	{
		base.OnControlAdded(e);
		e.Control.SizeChanged += Child_BoundsChanged;
		e.Control.LocationChanged += Child_BoundsChanged;
		Invalidate();
	}

	protected override void OnControlRemoved(ControlEventArgs e)
	{
		e.Control.SizeChanged -= Child_BoundsChanged;
		e.Control.LocationChanged -= Child_BoundsChanged;
		base.OnControlRemoved(e);
		Invalidate();
	}

	private void Child_BoundsChanged(object? sender, EventArgs e) => Invalidate();

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		if (!drawBorder)
			return;
		foreach (Control child in Controls)
		{
			if (!child.Visible)
				continue;
			Rectangle bounds = child.Bounds;
			bounds.Inflate(1, 1);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}
	}
}

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.SplitterEx;

/// <summary>
/// Splitter with a display mode: drawn as a visible grip, hidden in the background, or kept at
/// the same relative position when its container is resized.
/// </summary>
public class SplitterEx : Splitter
{
	public enum SplitterModes
	{
		/// <summary>A visible line marks the splitter.</summary>
		Obvious,
		/// <summary>The splitter is painted in its container's background.</summary>
		Hidden,
		/// <summary>The split position follows the container's size in proportion.</summary>
		Scaling,
	}

	private SplitterModes splitterMode = SplitterModes.Obvious;
	private double positionRatio = -1;
	private bool scalingPosition;

	public SplitterEx()
	{
		SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
	}

	[DefaultValue(SplitterModes.Obvious)]
	public SplitterModes SplitterMode
	{
		get => splitterMode;
		set
		{
			splitterMode = value;
			Invalidate();
		}
	}

	/// <summary>
	/// The thickness of the splitter across its docking direction.
	/// </summary>
	[Browsable(false)]
	public int SplitterSize => Dock == DockStyle.Left || Dock == DockStyle.Right ? Width : Height;

	protected override void OnSplitterMoved(SplitterEventArgs e)
	{
		base.OnSplitterMoved(e);
		RememberRatio();
	}

	protected override void OnParentChanged(EventArgs e)
	{
		base.OnParentChanged(e);
		if (Parent != null)
			Parent.Resize += Parent_Resize;
	}

	private int ParentExtent => Parent == null ? 0 : (Dock == DockStyle.Left || Dock == DockStyle.Right ? Parent.ClientSize.Width : Parent.ClientSize.Height);

	private void RememberRatio()
	{
		int extent = ParentExtent;
		if (extent > 0 && SplitPosition >= 0)
			positionRatio = (double)SplitPosition / extent;
	}

	private void Parent_Resize(object sender, EventArgs e)
	{
		if (splitterMode != SplitterModes.Scaling || scalingPosition || sender != Parent)
			return;
		if (positionRatio < 0)
		{
			RememberRatio();
			return;
		}
		int extent = ParentExtent;
		if (extent <= 0)
			return;
		scalingPosition = true;
		try
		{
			SplitPosition = Math.Max(MinSize, (int)Math.Round(positionRatio * extent));
		}
		finally
		{
			scalingPosition = false;
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (splitterMode == SplitterModes.Hidden)
		{
			using (SolidBrush brush = new SolidBrush(Parent?.BackColor ?? BackColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
		base.OnPaint(e);
	}
}

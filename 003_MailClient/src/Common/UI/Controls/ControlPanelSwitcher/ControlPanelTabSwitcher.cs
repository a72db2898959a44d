/*
 * Draws a row of clickable tabs, one per panel in Panels order, above the switcher's panels and
 * gives the panels the area below it. GetTabs computes the tab rectangles from left to right, and
 * both painting and click hit-testing use it, so the tabs drawn and the tabs clicked match.
 * DisplayRectangle is reduced by the tab row, which the docked panels then fill.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// Panel switcher with a row of tabs (one per panel, titled with the panel's Text) along its top.
/// </summary>
public class ControlPanelTabSwitcher : ControlPanelSwitcher
{
	private Size tabSize = Size.Empty;
	private TabDisplayStyle tabDisplayStyle = TabDisplayStyle.FitText;
	private BorderStyle borderStyle = BorderStyle.Bottom;

	public ControlPanelTabSwitcher()
	{
		// UserPaint with double buffering lets OnPaint draw the tabs itself; ResizeRedraw repaints
		// on resize so the border line spans the new width.
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
	}

	/// <summary>
	/// The size of a tab; a zero width or height is taken from the text and font.
	/// </summary>
	public Size TabSize
	{
		get => tabSize;
		// A new height moves DisplayRectangle, so the panels need layout as well as a repaint.
		set { tabSize = value; PerformLayout(); Invalidate(); }
	}

	[DefaultValue(TabDisplayStyle.FitText)]
	public TabDisplayStyle TabDisplayStyle
	{
		get => tabDisplayStyle;
		set { tabDisplayStyle = value; Invalidate(); }
	}

	/// <summary>
	/// Hides the inherited Panel.BorderStyle with this control's own enum.
	/// </summary>
	[DefaultValue(BorderStyle.Bottom)]
	public new BorderStyle BorderStyle
	{
		get => borderStyle;
		set { borderStyle = value; Invalidate(); }
	}

	/// <summary>
	/// Example: with no set height and a 15-pixel font, a tab is 27 pixels high.
	/// </summary>
	private int TabHeight => tabSize.Height > 0 ? tabSize.Height : Font.Height + 12;

	public override Rectangle DisplayRectangle
	{
		get
		{
			Rectangle rect = base.DisplayRectangle;
			// Example: TabHeight 27 with a Bottom border gives top 28, so a 200-pixel area leaves
			// 172 for the panels; Math.Max stops the height from going negative.
			int top = TabHeight + (borderStyle == BorderStyle.Bottom ? 1 : 0);
			return new Rectangle(rect.X, rect.Y + top, rect.Width, Math.Max(0, rect.Height - top));
		}
	}

	private List<(SwitchPanel Panel, Rectangle Bounds)> GetTabs()
	{
		List<(SwitchPanel, Rectangle)> tabs = new List<(SwitchPanel, Rectangle)>();
		IList<SwitchPanel> panels = Panels;
		// Used only for FixedSize; DefaultIfEmpty keeps Max from throwing when there are no
		// panels.
		int fixedWidth = tabSize.Width > 0 ? tabSize.Width : panels.Select(p => TextRenderer.MeasureText(p.Text ?? string.Empty, Font).Width + 24).DefaultIfEmpty(0).Max();
		int x = 0;
		foreach (SwitchPanel panel in panels)
		{
			int width = tabDisplayStyle == TabDisplayStyle.FixedSize ? fixedWidth : TextRenderer.MeasureText(panel.Text ?? string.Empty, Font).Width + 24;
			tabs.Add((panel, new Rectangle(x, 0, width, TabHeight)));
			x += width;
		}
		return tabs;
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		foreach (var (panel, bounds) in GetTabs())
		{
			if (bounds.Contains(e.Location))
			{
				ActivatePanel(panel);
				break;
			}
		}
	}

	protected override void OnAfterPanelActivated(PanelEventArgs e)
	{
		base.OnAfterPanelActivated(e);
		Invalidate();
	}

	protected override void OnPanelsChanged()
	{
		base.OnPanelsChanged();
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		foreach (var (panel, bounds) in GetTabs())
		{
			bool current = panel == CurrentPanel;
			TextRenderer.DrawText(e.Graphics, panel.Text, Font, bounds, current ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			// The current tab uses ForeColor and a 2-pixel highlight bar along its bottom; the
			// other tabs use gray text.
			if (current)
			{
				using (SolidBrush brush = new SolidBrush(SystemColors.Highlight))
					e.Graphics.FillRectangle(brush, bounds.X, bounds.Bottom - 2, bounds.Width, 2);
			}
		}
		if (borderStyle == BorderStyle.Bottom)
		{
			// Drawn at y TabHeight, the extra pixel that DisplayRectangle reserves.
			using (Pen pen = new Pen(SystemColors.ControlDark))
				e.Graphics.DrawLine(pen, 0, TabHeight, Width, TabHeight);
		}
	}
}

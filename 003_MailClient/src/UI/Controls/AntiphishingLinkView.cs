/*
 * Draws a one-line text bar that fills its area with a theme background colour, outlines it with a
 * theme line colour, and sizes itself to fit its text. Width is the larger of DefaultWidth and the
 * measured text width plus padding. It is recomputed when text is set, when visibility changes,
 * and when DefaultWidth changes while the control is visible. Height follows the font height plus
 * scaled padding. A theme change swaps the pen and brush for new ones built from the active theme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Controls;

public class AntiphishingLinkView : Control
{	
	private string linkText = "";
	private int defaultWidth = 50;
	private Pen borderPen;
	private Brush backBrush;

	public int DefaultWidth
	{
		get => this.defaultWidth;
		set
		{
			this.defaultWidth = value;
			// A hidden control is not resized here, because OnVisibleChanged recomputes the width
			// when it is shown.
			if (this.Visible)
			{
				this.setWidth();
			}
		}
	}

	public AntiphishingLinkView()
	{
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(ControlStyles.UserPaint, true);
		this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		this.SetStyle(ControlStyles.ResizeRedraw, true);

		// The designer does not subscribe to theme events, and Dispose checks the same flag before
		// unsubscribing.
		if (!UIUtils.DesignMode)
		{
			ThemeManager.Instance.ThemeChanged += this.ThemeManager_ThemeChanged;
		}

		IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
		this.borderPen = new Pen(theme.LightLine);
		this.backBrush = new SolidBrush(theme.AntiphishingBarBackground);
	}

	public void SetText(string text)
	{
		this.linkText = text;
		this.setWidth();
		this.Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);

		e.Graphics.FillRectangle(this.backBrush, this.ClientRectangle);

		var textFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
		
		TextRendererEx.DrawText(e.Graphics, this.linkText, this.Font, this.ClientRectangle, this.ForeColor, textFlags);

		// The bottom edge is left open: the line runs up the left side, across the top and down
		// the right side, and Width - 1 keeps the right edge inside the client area.
		e.Graphics.DrawLines(this.borderPen,
			new Point(0, this.Height),
			new Point(0, 0),
			new Point(this.Width - 1, 0),
			new Point(this.Width - 1, this.Height)
		);
	}

	protected override void Dispose(bool disposing)
	{
		if (!UIUtils.DesignMode)
		{
			if (disposing)
			{
				ThemeManager.Instance.ThemeChanged -= this.ThemeManager_ThemeChanged;
			}
		}

		this.borderPen.Dispose();
		this.backBrush.Dispose();
		
		base.Dispose(disposing);
	}

	private void ThemeManager_ThemeChanged(object sender, EventArgs e)
	{
		IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);

		// The old GDI objects are disposed before the replacements are assigned, so each theme
		// switch leaves only one pen and one brush alive.
		this.borderPen.Dispose();
		this.backBrush.Dispose();

		this.borderPen = new Pen(theme.LightLine);
		this.backBrush = new SolidBrush(theme.AntiphishingBarBackground);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);

		this.setWidth();
	}

	private void setWidth()
	{
		Size textSize = TextRenderer.MeasureText(this.linkText, this.Font);
		// The 15 px padding is added before comparing, so text measuring 20 px with DefaultWidth
		// 50 gives max(50, 35) = 50, and 120 px text gives 135.
		this.Width = Math.Max(this.defaultWidth, textSize.Width + 15);
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);

		this.setHeight();
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);

		this.setHeight();
	}

	private void setHeight()
	{
		// Six pixels of DPI-scaled padding are added to the font height, so a font change or
		// handle creation resets the bar height.
		this.Height = Font.Height + ScaleUtils.Scale(this, 6);
	}
}

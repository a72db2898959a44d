/*
 * Draws a clickable header strip (background fill, optional recolored icon and text) across the
 * top of a panel and shows or hides every child to expand or collapse the area below it. The
 * header height follows the font and DPI, and UpdatePadding keeps the top padding just under the
 * header so docked children start below it. Setting Expanded changes child visibility, raises
 * ExpandedChanged, asks the parent to lay out again and repaints; GetPreferredSize reports the
 * height the parent should allot.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.WizardControls;

/// <summary>
/// A box of the account wizard: a header (icon and text) that expands or collapses the content
/// below it when clicked.
/// </summary>
public class ControlExpandablePanel : Panel
{
	private bool expanded;
	private MailClient.Common.UI.ImageList.ImageList? imageList;
	private Color expandedColor = SystemColors.ControlLight;
	private Color collapsedColor = SystemColors.Control;
	private Color expandedBorderColor = SystemColors.Highlight;
	private Color collapsedBorderColor = SystemColors.ControlDark;
	private Color iconColor = SystemColors.GrayText;

	public ControlExpandablePanel()
	{
		DoubleBuffered = true;
		ResizeRedraw = true;
		UpdatePadding();
	}

	/// <summary>
	/// Raised when the panel was expanded or collapsed.
	/// </summary>
	public event EventHandler? ExpandedChanged;

	/// <summary>
	/// Whether the content is shown.
	/// </summary>
	[DefaultValue(false)]
	public bool Expanded
	{
		get => expanded;
		set
		{
			// Setting the same value returns here, so ExpandedChanged is raised only on a real
			// change.
			if (expanded == value)
				return;
			expanded = value;
			foreach (Control child in Controls)
				child.Visible = value;
			OnExpandedChanged(EventArgs.Empty);
			// The preferred height depends on Expanded, so the parent lays out again; event
			// handlers have already run by then.
			Parent?.PerformLayout();
			Invalidate();
		}
	}

	/// <summary>
	/// The icon of the header.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public MailClient.Common.UI.ImageList.ImageList? ImageList
	{
		get => imageList;
		set
		{
			imageList = value;
			Invalidate();
		}
	}

	public Color ExpandedColor { get => expandedColor; set { expandedColor = value; Invalidate(); } }

	public Color CollapsedColor { get => collapsedColor; set { collapsedColor = value; Invalidate(); } }

	public Color ExpandedBorderColor { get => expandedBorderColor; set { expandedBorderColor = value; Invalidate(); } }

	public Color CollapsedBorderColor { get => collapsedBorderColor; set { collapsedBorderColor = value; Invalidate(); } }

	public Color IconColor { get => iconColor; set { iconColor = value; Invalidate(); } }

	/// <summary>
	/// The height of the header.
	/// </summary>
	protected int HeaderHeight => Font.Height + DeviceDpi * 16 / 96;

	/// <summary>
	/// The area of the header.
	/// </summary>
	protected Rectangle HeaderBounds => new Rectangle(0, 0, Width, HeaderHeight);

	/// <summary>
	/// The height the panel needs: the header, and the content when expanded.
	/// </summary>
	public override Size GetPreferredSize(Size proposedSize)
	{
		// Collapsed height is the header plus 2 pixels for the border. When expanded, the lowest
		// child edge plus its bottom margin and the bottom padding wins if larger: child Bottom
		// 120, margin 3 and padding 8 give 131.
		int height = HeaderHeight + 2;
		if (expanded)
		{
			int contentBottom = 0;
			foreach (Control child in Controls)
				contentBottom = Math.Max(contentBottom, child.Bottom + child.Margin.Bottom);
			height = Math.Max(height, contentBottom + Padding.Bottom);
		}
		// A proposed width of 0 or less keeps the current width.
		return new Size(proposedSize.Width > 0 ? proposedSize.Width : Width, height);
	}

	protected virtual void OnExpandedChanged(EventArgs e)
	{
		ExpandedChanged?.Invoke(this, e);
	}

	protected override void OnControlAdded(ControlEventArgs e)
	{
		base.OnControlAdded(e);
		// Children added later take the current state, so a collapsed panel does not show new
		// content.
		e.Control.Visible = expanded;
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		// Font and DPI both feed HeaderHeight, so the padding is recomputed after either changes.
		UpdatePadding();
	}

	protected override void OnDpiChangedAfterParent(EventArgs e)
	{
		base.OnDpiChangedAfterParent(e);
		UpdatePadding();
	}

	private void UpdatePadding()
	{
		// At 144 DPI with a font height of 15: margin 12, HeaderHeight 15 + 24 = 39, top padding
		// 39 + 6 = 45.
		int margin = DeviceDpi * 8 / 96;
		Padding = new Padding(margin, HeaderHeight + margin / 2, margin, margin);
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		// Only left clicks inside the header toggle; clicks on the content area are ignored.
		if (e.Button == MouseButtons.Left && HeaderBounds.Contains(e.Location))
			Expanded = !Expanded;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Rectangle header = HeaderBounds;
		using (var brush = new SolidBrush(expanded ? expandedColor : collapsedColor))
			e.Graphics.FillRectangle(brush, header);

		int x = Padding.Left;
		if (imageList != null)
		{
			// The icon is square, 8 scaled pixels shorter than the header, and centered
			// vertically.
			int size = header.Height - DeviceDpi * 8 / 96;
			Image image = imageList.GetSuitableImageForSizeRecolored(e.Graphics, new Size(size, size), Color.Black, iconColor);
			e.Graphics.DrawImage(image, new Rectangle(x, (header.Height - size) / 2, size, size));
			x += size + Padding.Left / 2;
		}
		// The width is clamped at 0 so a narrow panel with an icon does not produce a negative
		// rectangle.
		var textBounds = new Rectangle(x, 0, Math.Max(0, header.Width - x - Padding.Right), header.Height);
		TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

		using (var pen = new Pen(expanded ? expandedBorderColor : collapsedBorderColor))
			e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		Invalidate();
	}
}

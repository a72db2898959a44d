using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Push button that can be the highlighted (default) action and can drop down a menu, either
/// from the whole button or from a split arrow part.
/// </summary>
public class ControlButton : Button
{
	private const int ArrowWidth = 16;
	private ContextMenuStrip dropDown;
	private bool isHighlighted;
	private bool dropDownSplit = true;

	/// <summary>
	/// A highlighted button is drawn in the accent color.
	/// </summary>
	[DefaultValue(false)]
	public bool IsHighlighted
	{
		get => isHighlighted;
		set
		{
			isHighlighted = value;
			Invalidate();
		}
	}

	[Browsable(false)]
	public ContextMenuStrip DropDown => dropDown ??= new ContextMenuStrip();

	[Browsable(false)]
	public System.Windows.Forms.ToolStripItemCollection DropDownItems => DropDown.Items;

	/// <summary>
	/// True: only the arrow part opens the menu. False: the whole button opens it.
	/// </summary>
	[DefaultValue(true)]
	public bool DropDownSplit
	{
		get => dropDownSplit;
		set
		{
			dropDownSplit = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Raised before the menu opens; it can fill the menu or cancel the opening.
	/// </summary>
	public event CancelEventHandler DropDownOpening;

	private bool HasDropDown => (dropDown != null && dropDown.Items.Count > 0) || DropDownOpening != null;

	private Rectangle ArrowBounds => HasDropDown ? new Rectangle(Width - ArrowWidth, 0, ArrowWidth, Height) : Rectangle.Empty;

	protected override void OnMouseDown(MouseEventArgs mevent)
	{
		if (mevent.Button == MouseButtons.Left && HasDropDown && (!dropDownSplit || ArrowBounds.Contains(mevent.Location)))
		{
			ShowDropDown();
			return;
		}
		base.OnMouseDown(mevent);
	}

	public void ShowDropDown()
	{
		CancelEventArgs args = new CancelEventArgs();
		DropDownOpening?.Invoke(this, args);
		if (args.Cancel || dropDown == null || dropDown.Items.Count == 0)
			return;
		dropDown.Show(this, new Point(0, Height));
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		if (!isHighlighted)
		{
			base.OnPaint(pevent);
		}
		else
		{
			Color back = Enabled ? SystemColors.Highlight : SystemColors.ControlDark;
			using (SolidBrush brush = new SolidBrush(back))
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
			Rectangle textBounds = HasDropDown ? new Rectangle(0, 0, Width - ArrowWidth, Height) : ClientRectangle;
			TextRenderer.DrawText(pevent.Graphics, Text, Font, textBounds, SystemColors.HighlightText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			if (Focused && ShowFocusCues)
				ControlPaint.DrawFocusRectangle(pevent.Graphics, Rectangle.Inflate(ClientRectangle, -3, -3), SystemColors.HighlightText, back);
		}
		if (HasDropDown)
		{
			Rectangle arrow = ArrowBounds;
			Color color = isHighlighted ? SystemColors.HighlightText : (Enabled ? ForeColor : SystemColors.GrayText);
			int x = arrow.X + (arrow.Width - 7) / 2, y = arrow.Y + (arrow.Height - 4) / 2;
			using (SolidBrush brush = new SolidBrush(color))
				pevent.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			dropDown?.Dispose();
		base.Dispose(disposing);
	}

	private MailClient.Common.UI.ImageList.ImageList? multiResImageList;

	/// <summary>
	/// The images of the button in several sizes; the button shows the one that suits its scale.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new MailClient.Common.UI.ImageList.ImageList? ImageList
	{
		get => multiResImageList;
		set
		{
			multiResImageList = value;
			UpdateMultiResImage();
		}
	}

	protected override void OnDpiChangedAfterParent(EventArgs e)
	{
		base.OnDpiChangedAfterParent(e);
		UpdateMultiResImage();
	}

	private void UpdateMultiResImage()
	{
		if (multiResImageList == null)
			return;
		int side = (int)Math.Round(16 * DeviceDpi / 96f);
		Image = multiResImageList.GetSuitableImageForSize(new Size(side, side));
	}
}

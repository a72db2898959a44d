using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.ControlWidgetManager;

/// <summary>
/// A widget of the widget panel (a feed, the weather...): its icon, a way to refresh its data and
/// a picture of it (for dragging it around).
/// </summary>
public class ControlWidget : UserControl
{
	/// <summary>
	/// The icon of the widget.
	/// </summary>
	[Localizable(true)]
	public Image? Image { get; set; }

	/// <summary>
	/// Reads the widget's data again; the base widget only paints itself again.
	/// </summary>
	public virtual void RefreshWidgetData() => Invalidate(true);

	/// <summary>
	/// A picture of the widget as it is shown.
	/// </summary>
	public virtual Bitmap? CustomDrawToBitmap()
	{
		if (Width <= 0 || Height <= 0)
			return null;
		var bitmap = new Bitmap(Width, Height);
		DrawToBitmap(bitmap, new Rectangle(Point.Empty, Size));
		return bitmap;
	}
}

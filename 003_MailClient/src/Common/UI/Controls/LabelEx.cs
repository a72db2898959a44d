using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Label with a macOS-style horizontal alignment and text that may draw past its bounds.
/// </summary>
public class LabelEx : Label
{
	public enum MacTextAlignment
	{
		Natural,
		Left,
		Center,
		Right,
	}

	private MacTextAlignment macAlignment = MacTextAlignment.Natural;
	private bool noClipping = true;

	/// <summary>
	/// Horizontal alignment of the text; Natural follows the reading direction.
	/// </summary>
	[DefaultValue(MacTextAlignment.Natural)]
	public MacTextAlignment MacAlignment
	{
		get => macAlignment;
		set
		{
			macAlignment = value;
			TextAlign = WithHorizontal(TextAlign, value);
		}
	}

	/// <summary>
	/// When true the text is not clipped to the label's bounds (glyph overhangs stay visible).
	/// </summary>
	[DefaultValue(true)]
	public bool NoClipping
	{
		get => noClipping;
		set
		{
			noClipping = value;
			Invalidate();
		}
	}

	private ContentAlignment WithHorizontal(ContentAlignment alignment, MacTextAlignment horizontal)
	{
		int row = alignment switch
		{
			ContentAlignment.TopLeft or ContentAlignment.TopCenter or ContentAlignment.TopRight => 0,
			ContentAlignment.MiddleLeft or ContentAlignment.MiddleCenter or ContentAlignment.MiddleRight => 1,
			_ => 2,
		};
		bool rtl = RightToLeft == RightToLeft.Yes;
		int column = horizontal switch
		{
			MacTextAlignment.Center => 1,
			MacTextAlignment.Right => 2,
			MacTextAlignment.Left => 0,
			_ => rtl ? 2 : 0,
		};
		ContentAlignment[,] table =
		{
			{ ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight },
			{ ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight },
			{ ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight },
		};
		return table[row, column];
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (!noClipping || Image != null)
		{
			base.OnPaint(e);
			return;
		}

		TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.WordBreak;
		flags |= TextAlign switch
		{
			ContentAlignment.TopCenter or ContentAlignment.MiddleCenter or ContentAlignment.BottomCenter => TextFormatFlags.HorizontalCenter,
			ContentAlignment.TopRight or ContentAlignment.MiddleRight or ContentAlignment.BottomRight => TextFormatFlags.Right,
			_ => TextFormatFlags.Left,
		};
		flags |= TextAlign switch
		{
			ContentAlignment.MiddleLeft or ContentAlignment.MiddleCenter or ContentAlignment.MiddleRight => TextFormatFlags.VerticalCenter,
			ContentAlignment.BottomLeft or ContentAlignment.BottomCenter or ContentAlignment.BottomRight => TextFormatFlags.Bottom,
			_ => TextFormatFlags.Top,
		};
		if (!UseMnemonic)
			flags |= TextFormatFlags.NoPrefix;
		if (AutoEllipsis)
			flags |= TextFormatFlags.EndEllipsis;
		if (RightToLeft == RightToLeft.Yes)
			flags |= TextFormatFlags.RightToLeft;

		Color color = Enabled ? ForeColor : SystemColors.GrayText;
		Rectangle bounds = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
		TextRenderer.DrawText(e.Graphics, Text, Font, bounds, color, flags);
	}
}

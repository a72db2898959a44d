using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// Converts sizes given in logical pixels (at 96 DPI) to the DPI a control is shown at.
/// </summary>
public static class ScaleUtils
{
	private static SizeF? osScaleFactor;

	/// <summary>
	/// The scale of the system DPI relative to 96.
	/// </summary>
	public static SizeF OSScaleFactor
	{
		get
		{
			if (osScaleFactor == null)
			{
				try
				{
					using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						osScaleFactor = new SizeF(graphics.DpiX / 96f, graphics.DpiY / 96f);
					}
				}
				catch (Exception ex) when (ex is OutOfMemoryException || ex is ArgumentException || ex is ExternalException)
				{
					osScaleFactor = new SizeF(1f, 1f);
				}
			}
			return osScaleFactor.Value;
		}
	}

	/// <summary>
	/// The scale of the DPI the control is shown at relative to 96; without a control, the
	/// system's.
	/// </summary>
	public static SizeF GetScaleFactor(this Control control)
	{
		if (control == null)
		{
			return OSScaleFactor;
		}
		float factor = CommonUIUtils.GetDeviceDpi(control) / 96f;
		return new SizeF(factor, factor);
	}

	/// <summary>
	/// The scale of the screen's DPI relative to 96.
	/// </summary>
	public static SizeF GetScaleFactor(this Screen screen)
	{
		return OSScaleFactor;
	}

	/// <summary>
	/// The control's scale relative to the system scale (1 when it is shown at the system DPI).
	/// </summary>
	public static SizeF GetScaleFactorRelative(Control control)
	{
		SizeF factor = GetScaleFactor(control);
		SizeF os = OSScaleFactor;
		return new SizeF(factor.Width / os.Width, factor.Height / os.Height);
	}

	public static int Scale(Control control, int value)
	{
		return Scale(GetScaleFactor(control), value);
	}

	public static double Scale(Control control, double value)
	{
		return value * GetScaleFactor(control).Width;
	}

	public static Size Scale(Control control, Size size)
	{
		return Scale(GetScaleFactor(control), size);
	}

	public static Point Scale(Control control, Point point)
	{
		return Scale(GetScaleFactor(control), point);
	}

	public static Padding Scale(Control control, Padding padding)
	{
		return Scale(GetScaleFactor(control), padding);
	}

	public static int Scale(this SizeF factor, int value)
	{
		return (int)Math.Round(value * factor.Width);
	}

	public static Size Scale(this SizeF factor, Size size)
	{
		return new Size((int)Math.Round(size.Width * factor.Width), (int)Math.Round(size.Height * factor.Height));
	}

	public static Point Scale(SizeF factor, Point point)
	{
		return new Point((int)Math.Round(point.X * factor.Width), (int)Math.Round(point.Y * factor.Height));
	}

	public static Rectangle Scale(SizeF factor, Rectangle rectangle)
	{
		return new Rectangle(Scale(factor, rectangle.Location), Scale(factor, rectangle.Size));
	}

	public static Padding Scale(SizeF factor, Padding padding)
	{
		return new Padding(
			(int)Math.Round(padding.Left * factor.Width),
			(int)Math.Round(padding.Top * factor.Height),
			(int)Math.Round(padding.Right * factor.Width),
			(int)Math.Round(padding.Bottom * factor.Height));
	}

	/// <summary>
	/// The font at the size it needs on the control: fonts are measured at the system DPI, so
	/// they grow only by the control's scale relative to it.
	/// </summary>
	public static Font ScaleFont(this Control control, Font font)
	{
		float factor = GetScaleFactorRelative(control).Height;
		if (Math.Abs(factor - 1f) < 0.001f)
		{
			return font;
		}
		return FontCache.CreateFont(font.FontFamily, font.Size * factor, font.Style, font.Unit);
	}
}

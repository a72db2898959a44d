// Stand-in for macOS AppKit's NSColor: a color, drawn into the image whose focus is locked.
using System.Drawing;
using CoreGraphics;
using Foundation;

namespace AppKit;

public class NSColor : NSObject
{
	private readonly Color color;

	internal NSColor(Color color)
	{
		this.color = color;
	}

	/// <summary>
	/// Fills the rectangle (origin at the bottom left) of the focused image with the color.
	/// </summary>
	public void DrawSwatchInRect(CGRect rect)
	{
		var graphics = NSImage.FocusGraphics;
		if (graphics == null)
		{
			return;
		}
		using var brush = new SolidBrush(color);
		var height = graphics.VisibleClipBounds.Height;
		graphics.FillRectangle(brush, (float)rect.X, (float)(height - rect.Y - rect.Height), (float)rect.Width, (float)rect.Height);
	}
}

// Stand-in for macOS AppKit's NSImage: an image of a given size in points, backed by a bitmap that
// drawing between LockFocus and UnlockFocus goes to.
using System.Drawing;
using CoreGraphics;
using Foundation;

namespace AppKit;

public class NSImage : NSObject
{
	private Bitmap? bitmap;
	private Graphics? focus;

	public NSImage(CGSize size)
	{
		Size = size;
	}

	internal NSImage(Image image)
	{
		bitmap = new Bitmap(image);
		Size = new CGSize(image.Width, image.Height);
	}

	/// <summary>
	/// The size the image is drawn at; the bitmap keeps its pixels.
	/// </summary>
	public CGSize Size { get; set; }

	/// <summary>
	/// Whether the image is a template (only its alpha is used, tinted by the menu).
	/// </summary>
	public bool Template { get; set; }

	/// <summary>
	/// The graphics that drawing goes to while the focus is locked on an image.
	/// </summary>
	[ThreadStatic]
	internal static Graphics? FocusGraphics;

	public void LockFocus()
	{
		bitmap ??= new Bitmap(Math.Max(1, (int)Math.Ceiling(Size.Width)), Math.Max(1, (int)Math.Ceiling(Size.Height)));
		focus = Graphics.FromImage(bitmap);
		FocusGraphics = focus;
	}

	public void UnlockFocus()
	{
		if (FocusGraphics == focus)
		{
			FocusGraphics = null;
		}
		focus?.Dispose();
		focus = null;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			UnlockFocus();
			bitmap?.Dispose();
			bitmap = null;
		}
		base.Dispose(disposing);
	}
}

// Stand-in for the Mac edition of System.Drawing's System.Drawing.Mac: images to Cocoa images.
using AppKit;

namespace System.Drawing.Mac;

public static class ImageExtensions
{
	public static NSImage ToNSImage(this Image image) => new NSImage(image);
}

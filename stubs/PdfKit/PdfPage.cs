// Stand-in for macOS PdfKit's PdfPage: a page of a PDF document.
using Foundation;

namespace PdfKit;

public class PdfPage : NSObject
{
	internal PdfPage(PdfDocument document, int index, double width, double height)
	{
		Document = document;
		Index = index;
		Width = width;
		Height = height;
	}

	public PdfDocument Document { get; }

	internal int Index { get; }

	/// <summary>
	/// The page's size in points.
	/// </summary>
	internal double Width { get; }

	internal double Height { get; }
}

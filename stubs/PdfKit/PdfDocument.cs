// Stand-in for macOS PdfKit's PdfDocument: a PDF document, read with PdfPig (pages and text).
using Foundation;
using UglyToad.PdfPig;

namespace PdfKit;

public class PdfDocument : NSObject
{
	private readonly UglyToad.PdfPig.PdfDocument document;
	private readonly PdfPage[] pages;

	/// <summary>
	/// Reads the PDF file of the URL; throws when it is not a readable PDF file.
	/// </summary>
	public PdfDocument(NSUrl url)
		: this(UglyToad.PdfPig.PdfDocument.Open(url.Path ?? throw new ArgumentException("not a file URL: " + url, nameof(url))))
	{
	}

	public PdfDocument(NSData data)
		: this(UglyToad.PdfPig.PdfDocument.Open(data.ToArray()))
	{
	}

	private PdfDocument(UglyToad.PdfPig.PdfDocument document)
	{
		this.document = document;
		pages = Enumerable.Range(1, document.NumberOfPages).Select(n =>
		{
			var page = document.GetPage(n);
			return new PdfPage(this, n - 1, page.Width, page.Height);
		}).ToArray();
	}

	public nint PageCount => pages.Length;

	/// <summary>
	/// The text of all pages, a line break between pages; null for a document without pages.
	/// </summary>
	public string? Text => pages.Length == 0 ? null : string.Join("\n", Enumerable.Range(1, pages.Length).Select(n => string.Join(" ", document.GetPage(n).GetWords().Select(w => w.Text))));

	/// <summary>
	/// The page at the index, or null when there is none.
	/// </summary>
	public PdfPage? GetPage(nint index) => index >= 0 && index < pages.Length ? pages[index] : null;

	/// <summary>
	/// The page's index, or -1 (not found) for a page of another document.
	/// </summary>
	public nint GetPageIndex(PdfPage page) => page.Document == this ? page.Index : -1;

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			document.Dispose();
		}
		base.Dispose(disposing);
	}
}

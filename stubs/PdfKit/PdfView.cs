// Stand-in for macOS PdfKit's PdfView: shows a PDF document (nothing is drawn). It keeps the
// document, the current page, layout and scale, and posts its page notifications to the default
// notification center.
using AppKit;
using Foundation;
using ObjCRuntime;

namespace PdfKit;

public class PdfView : NSView
{
	private PdfDocument? document;

	public static NSString PageChangedNotification { get; } = new NSString("PDFViewPageChangedNotification");

	public static NSString VisiblePagesChangedNotification { get; } = new NSString("PDFViewVisiblePagesChangedNotification");

	/// <summary>
	/// Setting a document goes to its first page.
	/// </summary>
	public PdfDocument? Document
	{
		get => document;
		set
		{
			document = value;
			CurrentPage = value?.GetPage(0);
			Post(VisiblePagesChangedNotification);
			Post(PageChangedNotification);
		}
	}

	public PdfPage? CurrentPage { get; private set; }

	public PdfDisplayMode DisplayMode { get; set; } = PdfDisplayMode.SinglePageContinuous;

	public nfloat ScaleFactor { get; set; } = 1;

	/// <summary>
	/// The scale at which the current page fills the view's width (1 without a page or size).
	/// </summary>
	public nfloat ScaleFactorForSizeToFit
	{
		get
		{
			var page = CurrentPage ?? document?.GetPage(0);
			return page == null || page.Width <= 0 || Frame.Width <= 0 ? 1 : (nfloat)(Frame.Width / page.Width);
		}
	}

	public void GoToPage(PdfPage page)
	{
		if (page.Document == document && page != CurrentPage)
		{
			CurrentPage = page;
			Post(PageChangedNotification);
		}
	}

	private void Post(NSString name) => NSNotificationCenter.DefaultCenter.Post(new NSNotification(name, this, null));
}

// Stand-in for macOS PdfKit's PdfDisplayMode: how a PDF view lays out pages.
namespace PdfKit;

public enum PdfDisplayMode : long
{
	SinglePage = 0,
	SinglePageContinuous = 1,
	TwoUp = 2,
	TwoUpContinuous = 3,
}

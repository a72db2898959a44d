namespace Xilium.CefGlue;

/// <summary>
/// Page setup for printing to PDF. Margins are in points, page sizes in micrometres; zero page
/// sizes mean the default paper.
/// </summary>
public sealed class CefPdfPrintSettings
{
	public string HeaderFooterTitle { get; set; }
	public string HeaderFooterUrl { get; set; }
	public string LocalizedDate { get; set; }
	public int PageWidth { get; set; }
	public int PageHeight { get; set; }
	public double MarginTop { get; set; }
	public double MarginRight { get; set; }
	public double MarginBottom { get; set; }
	public double MarginLeft { get; set; }
	public CefPdfPrintMarginType MarginType { get; set; }
	public bool HeaderFooterEnabled { get; set; }
	public bool SelectionOnly { get; set; }
	public bool Landscape { get; set; }
	public bool BackgroundsEnabled { get; set; }
}

namespace Xilium.CefGlue;

/// <summary>
/// An inclusive range of page numbers.
/// </summary>
public struct CefRange
{
	public int From { get; set; }
	public int To { get; set; }

	public CefRange(int from, int to)
	{
		From = from;
		To = to;
	}
}

/*
 * Stores a position and size as four settable integers; Empty has all four at zero.
 */
namespace Xilium.CefGlue;

public struct CefRectangle
{
	public static readonly CefRectangle Empty = new CefRectangle(0, 0, 0, 0);

	public int X { get; set; }
	public int Y { get; set; }
	public int Width { get; set; }
	public int Height { get; set; }

	public CefRectangle(int x, int y, int width, int height)
	{
		X = x;
		Y = y;
		Width = width;
		Height = height;
	}
}

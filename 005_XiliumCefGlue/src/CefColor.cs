/*
 * Holds one colour as four bytes set once in the constructor: alpha, red, green and blue.
 */
namespace Xilium.CefGlue;

/// <summary>
/// An ARGB colour.
/// </summary>
public struct CefColor
{
	public byte A { get; }
	public byte R { get; }
	public byte G { get; }
	public byte B { get; }

	public CefColor(byte alpha, byte red, byte green, byte blue)
	{
		A = alpha;
		R = red;
		G = green;
		B = blue;
	}
}

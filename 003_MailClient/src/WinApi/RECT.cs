// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Drawing;
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct RECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;

	public RECT(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}

	public RECT(Rectangle rectangle)
		: this(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom)
	{
	}

	public Rectangle ToRectangle() => Rectangle.FromLTRB(left, top, right, bottom);
}

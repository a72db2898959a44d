// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Drawing;
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct RECT
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;

	public RECT(int left, int top, int right, int bottom)
	{
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}

	public RECT(Rectangle rectangle)
		: this(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom)
	{
	}

	public Rectangle ToRectangle() => Rectangle.FromLTRB(Left, Top, Right, Bottom);
}

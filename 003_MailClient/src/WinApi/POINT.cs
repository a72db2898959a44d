// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Drawing;
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct POINT
{
	public int X;
	public int Y;

	public POINT(int x, int y)
	{
		X = x;
		Y = y;
	}

	public static implicit operator POINT(Point point) => new POINT(point.X, point.Y);
}

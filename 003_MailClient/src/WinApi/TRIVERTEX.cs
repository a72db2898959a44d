// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Drawing;
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct TRIVERTEX
{
	public int x;
	public int y;
	public ushort Red;
	public ushort Green;
	public ushort Blue;
	public ushort Alpha;

	public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
	{
		this.x = x;
		this.y = y;
		Red = red;
		Green = green;
		Blue = blue;
		Alpha = alpha;
	}

	/// <summary>
	/// The colour of the 16-bit channels, opaque (rectangle fills take no alpha).
	/// </summary>
	internal Color ToColor() => Color.FromArgb(Red >> 8, Green >> 8, Blue >> 8);
}

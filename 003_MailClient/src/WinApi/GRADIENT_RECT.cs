// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct GRADIENT_RECT
{
	public uint UpperLeft;
	public uint LowerRight;

	public GRADIENT_RECT(uint upperLeft, uint lowerRight)
	{
		UpperLeft = upperLeft;
		LowerRight = lowerRight;
	}
}

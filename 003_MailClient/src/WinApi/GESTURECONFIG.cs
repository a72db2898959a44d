// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct GESTURECONFIG
{
	public int dwID;
	public int dwWant;
	public int dwBlock;
}

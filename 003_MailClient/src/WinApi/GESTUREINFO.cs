// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct GESTUREINFO
{
	public int cbSize;
	public int dwFlags;
	public int dwID;
	public IntPtr hwndTarget;
	public POINTS ptsLocation;
	public int dwInstanceID;
	public int dwSequenceID;
	public long ullArguments;
	public int cbExtraArgs;
}

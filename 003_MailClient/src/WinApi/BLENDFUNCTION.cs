// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BLENDFUNCTION
{
	public byte BlendOp;
	public byte BlendFlags;
	public byte SourceConstantAlpha;
	public int AlphaFormat;
}

// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;

namespace WinApi;

[StructLayout(LayoutKind.Sequential)]
public struct INPUT
{
	public InputType Type;
	public InputUnion Data;

	[StructLayout(LayoutKind.Explicit)]
	public struct InputUnion
	{
		[FieldOffset(0)]
		public KEYBDINPUT Keyboard;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct KEYBDINPUT
	{
		public ushort Vk;
		public ushort Scan;
		public KEYEVENTF Flags;
		public uint Time;
		public IntPtr ExtraInfo;
	}
}

// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

[Flags]
public enum KEYEVENTF : uint
{
	KEYEVENTF_NONE = 0,
	KEYEVENTF_KEYUP = 2,
}

// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

public enum SystemCursor
{
	IDC_ARROW = 32512,
}

// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

public enum TernaryRasterOperations : uint
{
	SRCCOPY = 0x00CC0020,
}

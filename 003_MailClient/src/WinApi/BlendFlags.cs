// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

public enum BlendFlags : uint
{
	ULW_COLORKEY = 1,
	ULW_ALPHA = 2,
	ULW_OPAQUE = 4,
}

// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

public enum InputType : uint
{
	INPUT_MOUSE = 0,
	INPUT_KEYBOARD = 1,
}

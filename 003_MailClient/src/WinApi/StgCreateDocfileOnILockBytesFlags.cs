// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
namespace WinApi;

[Flags]
public enum StgCreateDocfileOnILockBytesFlags : uint
{
	STGM_DIRECT = 0x00000000,
	STGM_READWRITE = 0x00000002,
	STGM_SHARE_EXCLUSIVE = 0x00000010,
	STGM_CREATE = 0x00001000,
}

// Stand-in for the MacApi bridge's FoundationStatic: standard folders of the user.
using System.Runtime.InteropServices;
using Foundation;

namespace MacApi;

public static class FoundationStatic
{
	/// <summary>
	/// The user's caches folder: in the home folder the process runs with (its container, for a
	/// sandboxed application), or else in the user's own home folder from the password database.
	/// </summary>
	public static string CachesDirectory(bool sandboxed)
	{
		var home = sandboxed ? NSFileManager.HomeDirectory : UserHome() ?? NSFileManager.HomeDirectory;
		return Path.Combine(home, "Library", "Caches");
	}

	private static string? UserHome()
	{
		var entry = getpwuid(getuid());
		if (entry == IntPtr.Zero)
		{
			return null;
		}
		// struct passwd { char *pw_name; char *pw_passwd; uid_t pw_uid; gid_t pw_gid; char *pw_gecos; char *pw_dir; ... }
		var dir = Marshal.ReadIntPtr(entry, 2 * IntPtr.Size + 8 + IntPtr.Size);
		return dir == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(dir);
	}

	[DllImport("libc")]
	private static extern uint getuid();

	[DllImport("libc")]
	private static extern IntPtr getpwuid(uint uid);
}

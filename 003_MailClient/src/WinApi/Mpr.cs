// Windows API calls of mpr.dll (network connections) that the macOS edition's files still make:
// the network share behind a local path, found among the host's network file system mounts.
using System.Text;

namespace WinApi;

public static class Mpr
{
	private const int NO_ERROR = 0;
	private const int ERROR_MORE_DATA = 234;
	private const int ERROR_NOT_CONNECTED = 2250;

	/// <summary>
	/// The remote name of the network file system mounted at the local name; ERROR_MORE_DATA
	/// with the needed length when the buffer is too small.
	/// </summary>
	public static int WNetGetConnection(string localName, StringBuilder remoteName, ref int length)
	{
		var mount = Win32.Mounts().FirstOrDefault(m => m.MountPoint == localName && Win32.IsNetworkFileSystem(m.Type));
		if (mount.Device == null)
		{
			return ERROR_NOT_CONNECTED;
		}
		if (mount.Device.Length + 1 > length)
		{
			length = mount.Device.Length + 1;
			return ERROR_MORE_DATA;
		}
		remoteName.Clear().Append(mount.Device);
		return NO_ERROR;
	}
}

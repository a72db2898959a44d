using System.Runtime.InteropServices;

namespace MailClient;

/// <summary>Calls into the C library of the system.</summary>
public static class LibC
{
	[DllImport("libc", EntryPoint = "exit")]
	public static extern void exit(int status);

	[StructLayout(LayoutKind.Sequential)]
	private struct RLimit
	{
		public ulong Current;
		public ulong Maximum;
	}

	[DllImport("libc", SetLastError = true)]
	private static extern int getrlimit(int resource, out RLimit limit);

	/// <summary>The process's limit of open files (RLIMIT_NOFILE); -1 when it cannot be read.</summary>
	public static long GetMaxNumberOfOpenFiles()
	{
		int resource = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? 8 : 7;
		if (getrlimit(resource, out var limit) != 0)
			return -1;
		return limit.Current > long.MaxValue ? long.MaxValue : (long)limit.Current;
	}
}

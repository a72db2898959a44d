// Stand-in for the MacApi bridge's Posix.LibC: C library calls, made through the host's libc
// (dup2, getrlimit/setrlimit, exit); the CPU brand comes from /proc/cpuinfo, Linux's place for it.
using System.Runtime.InteropServices;

namespace MacApi.Posix;

public static class LibC
{
	private const int RLIMIT_NOFILE = 7;

	public enum FileNo
	{
		StdIn = 0,
		StdOut = 1,
		StdErr = 2,
	}

	[DllImport("libc")]
	public static extern void exit(int status);

	public static ulong GetMaxNumberOfOpenFiles()
	{
		return getrlimit(RLIMIT_NOFILE, out var limit) == 0 ? limit.Current : 0;
	}

	/// <summary>
	/// Raises (or lowers) the soft limit of open files to the value, or to the hard limit when that
	/// is lower; false when the limit cannot be changed.
	/// </summary>
	public static bool SetMaxNumberOfOpenFilesClosestTo(ulong value)
	{
		if (getrlimit(RLIMIT_NOFILE, out var limit) != 0)
		{
			return false;
		}
		limit.Current = Math.Min(value, limit.Maximum);
		return setrlimit(RLIMIT_NOFILE, ref limit) == 0;
	}

	/// <summary>
	/// The processor's brand string, or the fallback when the system does not tell it.
	/// </summary>
	public static string GetCPUBrand(string fallback)
	{
		try
		{
			var line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name", StringComparison.Ordinal));
			var brand = line?.Substring(line.IndexOf(':') + 1).Trim();
			return string.IsNullOrEmpty(brand) ? fallback : brand!;
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			return fallback;
		}
	}

	/// <summary>
	/// Sends a standard stream of the process to a file (opened with the fopen mode) until
	/// disposed, when the stream goes back where it went before.
	/// </summary>
	public sealed class Dup2 : IDisposable
	{
		private readonly int fd;
		private int saved;

		public Dup2(string path, FileNo fileNo, string mode)
		{
			fd = (int)fileNo;
			saved = dup(fd);
			var file = fopen(path, mode);
			if (file == IntPtr.Zero)
			{
				close(saved);
				throw new IOException($"Cannot open \"{path}\" (errno {Marshal.GetLastWin32Error()})");
			}
			dup2(fileno(file), fd);
			fclose(file);
		}

		public void Dispose()
		{
			if (saved >= 0)
			{
				dup2(saved, fd);
				close(saved);
				saved = -1;
			}
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	private struct RLimit
	{
		public ulong Current;
		public ulong Maximum;
	}

	[DllImport("libc", SetLastError = true)]
	private static extern int getrlimit(int resource, out RLimit rlim);

	[DllImport("libc", SetLastError = true)]
	private static extern int setrlimit(int resource, ref RLimit rlim);

	[DllImport("libc", SetLastError = true)]
	private static extern int dup(int oldfd);

	[DllImport("libc", SetLastError = true)]
	private static extern int dup2(int oldfd, int newfd);

	[DllImport("libc", SetLastError = true)]
	private static extern int close(int fd);

	[DllImport("libc", SetLastError = true)]
	private static extern IntPtr fopen(string path, string mode);

	[DllImport("libc")]
	private static extern int fileno(IntPtr stream);

	[DllImport("libc")]
	private static extern int fclose(IntPtr stream);
}

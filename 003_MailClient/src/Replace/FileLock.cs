namespace MailClient.Replace;

/// <summary>
/// A named lock shared between processes, in place of a named mutex: a lock file in the temporary
/// folder, held open exclusively by its owner.
/// </summary>
public sealed class FileLock : IDisposable
{
	private readonly string path;
	private FileStream? stream;

	/// <param name="initiallyOwned">Whether to take the lock at once, if it is free.</param>
	/// <param name="name">The lock's name; a "Global\" or "Local\" prefix is ignored.</param>
	/// <param name="createdNew">Set when the lock was taken by this call.</param>
	public FileLock(bool initiallyOwned, string name, out bool createdNew)
	{
		path = PathOf(name);
		createdNew = initiallyOwned && TryAcquire();
	}

	private FileLock(string path)
	{
		this.path = path;
	}

	/// <summary>Whether another process holds the lock of that name; <paramref name="fileLock"/> is then the lock to wait on.</summary>
	public static bool TryOpenExisting(string name, out FileLock fileLock)
	{
		string path = PathOf(name);
		fileLock = null!;
		if (!File.Exists(path))
			return false;
		try
		{
			using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
			}
			return false;
		}
		catch (IOException)
		{
			fileLock = new FileLock(path);
			return true;
		}
	}

	/// <summary>Waits up to <paramref name="timeout"/> milliseconds (infinite when negative) for the lock, trying every <paramref name="pollInterval"/> milliseconds.</summary>
	/// <returns>Whether the lock was taken.</returns>
	public bool WaitOne(int timeout, bool exitContext, int pollInterval)
	{
		var started = DateTime.UtcNow;
		while (true)
		{
			if (TryAcquire())
				return true;
			if (timeout >= 0 && (DateTime.UtcNow - started).TotalMilliseconds >= timeout)
				return false;
			Thread.Sleep(Math.Max(1, pollInterval));
		}
	}

	/// <summary>Gives the lock up.</summary>
	public void Close()
	{
		if (stream != null)
		{
			stream.Dispose();
			stream = null;
			try
			{
				File.Delete(path);
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
			}
		}
	}

	public void Dispose() => Close();

	private bool TryAcquire()
	{
		if (stream != null)
			return true;
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path)!);
			stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			return true;
		}
		catch (IOException)
		{
			return false;
		}
	}

	private static string PathOf(string name)
	{
		int backslash = name.IndexOf('\\');
		if (backslash >= 0 && (name.StartsWith("Global\\", StringComparison.Ordinal) || name.StartsWith("Local\\", StringComparison.Ordinal)))
			name = name.Substring(backslash + 1);
		return Path.Combine(Path.GetTempPath(), "MailClient-locks", BasePathUtils.CreateValidFilename(name) + ".lock");
	}
}

/*
 * Writes timestamped lines, tagged with the managed thread id, to every registered appender and to
 * a file named for the date it is first opened. One lock guards the appender list, the writer and
 * the terminated flag, so lines from different threads never interleave. The file is opened on the
 * first line and kept open with auto-flush, and IO and access errors go to Trace instead of being
 * thrown.
 */
using System.Diagnostics;

namespace MailClient.Logging;

/// <summary>
/// The application's main log: every line goes to the log file and to the appenders added.
/// </summary>
public static class Log
{
	private static readonly object sync = new object();
	private static readonly List<ILogAppender> appenders = new List<ILogAppender>();
	private static StreamWriter? writer;
	private static bool terminated;

	private static string LogFilePath => Path.Combine(
		Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailClient", "Logs",
		string.Format("Log {0:yyyy-MM-dd}.log", DateTime.Now));

	public static void AddAppender(ILogAppender appender)
	{
		lock (sync)
			appenders.Add(appender);
	}

	public static void WriteLine(string message)
	{
		string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, Environment.CurrentManagedThreadId, message);
		lock (sync)
		{
			foreach (var appender in appenders)
				appender.Append(line);
			if (terminated)
				return;
			try
			{
				if (writer == null)
				{
					string path = LogFilePath;
					Directory.CreateDirectory(Path.GetDirectoryName(path)!);
					// FileShare.ReadWrite lets other processes open the file while it is being
					// written.
					writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
				}
				writer.WriteLine(line);
			}
			catch (IOException ex)
			{
				Trace.WriteLine("Log: " + ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				Trace.WriteLine("Log: " + ex.Message);
			}
		}
	}

	/// <summary>Closes the log file; later lines only reach the appenders.</summary>
	public static void Terminate()
	{
		lock (sync)
		{
			terminated = true;
			writer?.Dispose();
			writer = null;
		}
	}
}

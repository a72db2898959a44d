/*
 * Writes plain-text diagnostic reports for a process id into a folder. GcDump records process
 * memory counters, and for this process only, managed heap sizes and collection counts. Profile
 * reads each thread's processor time, sleeps, reads it again and lists the differences, busiest
 * thread first. Both hand their text to WriteReport, which creates the folder and names the file
 * from the kind, the PID and the local time. The Profile overload without a PID runs the sampling
 * on a background thread, so the caller does not wait out the duration.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace MailClient.Common.UI;

/// <summary>
/// Diagnostics written to a folder: a memory report (GC dump) and a CPU usage profile of the
/// threads, of this process or of another running instance.
/// </summary>
public static class MonoProfiling
{
	/// <summary>
	/// Writes the memory report of this process.
	/// </summary>
	public static void GcDump(string folder)
	{
		GcDump(Process.GetCurrentProcess().Id, folder);
	}

	/// <summary>
	/// Writes the memory report of the process into the folder (gcdump-PID-TIME.txt).
	/// </summary>
	public static void GcDump(int pid, string folder)
	{
		var report = new StringBuilder();
		using (Process process = Process.GetProcessById(pid))
		{
			report.AppendLine("Process: " + process.ProcessName + " (" + pid.ToString(CultureInfo.InvariantCulture) + ")");
			report.AppendLine("Time: " + DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
			report.AppendLine("Working set: " + process.WorkingSet64.ToString(CultureInfo.InvariantCulture));
			report.AppendLine("Private memory: " + process.PrivateMemorySize64.ToString(CultureInfo.InvariantCulture));
			report.AppendLine("Virtual memory: " + process.VirtualMemorySize64.ToString(CultureInfo.InvariantCulture));
			report.AppendLine("Threads: " + process.Threads.Count.ToString(CultureInfo.InvariantCulture));
			// GC figures describe only the runtime running this code, so they are added only when
			// the target is this process.
			if (pid == Process.GetCurrentProcess().Id)
			{
				report.AppendLine("Managed heap before collection: " + GC.GetTotalMemory(false).ToString(CultureInfo.InvariantCulture));
				// GetTotalMemory(true) forces a collection before measuring, so this line must
				// follow the "before" line for the two to show how much was collectable.
				report.AppendLine("Managed heap after collection: " + GC.GetTotalMemory(true).ToString(CultureInfo.InvariantCulture));
				for (int generation = 0; generation <= GC.MaxGeneration; generation++)
				{
					report.AppendLine("Collections of generation " + generation.ToString(CultureInfo.InvariantCulture) + ": " + GC.CollectionCount(generation).ToString(CultureInfo.InvariantCulture));
				}
			}
		}
		WriteReport(folder, "gcdump", pid, report);
	}

	/// <summary>
	/// Profiles this process for the given seconds in the background.
	/// </summary>
	public static void Profile(int seconds, string folder)
	{
		int pid = Process.GetCurrentProcess().Id;
		// A background thread does not keep the process alive on exit, so a profile still running
		// at shutdown is dropped.
		var thread = new Thread(() => Profile(pid, seconds, folder)) { IsBackground = true, Name = "Profiler" };
		thread.Start();
	}

	/// <summary>
	/// Samples the processor time of the process's threads for the given seconds and writes the
	/// busiest threads into the folder (profile-PID-TIME.txt).
	/// </summary>
	public static void Profile(int pid, int seconds, string folder)
	{
		var start = new Dictionary<int, TimeSpan>();
		TimeSpan processStart;
		using (Process process = Process.GetProcessById(pid))
		{
			processStart = process.TotalProcessorTime;
			foreach (ProcessThread thread in process.Threads)
			{
				start[thread.Id] = SafeProcessorTime(thread);
			}
		}
		var watch = Stopwatch.StartNew();
		// Zero or negative seconds are raised to one, so there is always a sampling window.
		Thread.Sleep(TimeSpan.FromSeconds(Math.Max(1, seconds)));
		var report = new StringBuilder();
		using (Process process = Process.GetProcessById(pid))
		{
			process.Refresh();
			// Processor time of the whole process during the window; for example, 5.2 s before and
			// 6.0 s after gives 800 ms.
			TimeSpan used = process.TotalProcessorTime - processStart;
			report.AppendLine("Process: " + process.ProcessName + " (" + pid.ToString(CultureInfo.InvariantCulture) + ")");
			report.AppendLine("Duration: " + watch.Elapsed.TotalSeconds.ToString("F1", CultureInfo.InvariantCulture) + " s");
			report.AppendLine("Processor time: " + used.TotalMilliseconds.ToString("F0", CultureInfo.InvariantCulture) + " ms");
			report.AppendLine();
			report.AppendLine("Thread\tProcessor time (ms)\tState");
			// A thread started during the sleep has no start entry and is charged all its
			// processor time; a thread that ended during it is not listed.
			foreach (var entry in process.Threads.Cast<ProcessThread>()
				.Select(t => new { Thread = t, Used = SafeProcessorTime(t) - (start.TryGetValue(t.Id, out TimeSpan before) ? before : TimeSpan.Zero) })
				.OrderByDescending(t => t.Used))
			{
				report.AppendLine(entry.Thread.Id.ToString(CultureInfo.InvariantCulture) + "\t" + entry.Used.TotalMilliseconds.ToString("F0", CultureInfo.InvariantCulture) + "\t" + entry.Thread.ThreadState);
			}
		}
		WriteReport(folder, "profile", pid, report);
	}

	/// <summary>
	/// Exited threads, denied access and unsupported platforms make the read throw; each of these
	/// counts as zero.
	/// </summary>
	private static TimeSpan SafeProcessorTime(ProcessThread thread)
	{
		try
		{
			return thread.TotalProcessorTime;
		}
		catch (Exception ex) when (ex is InvalidOperationException || ex is NotSupportedException || ex is System.ComponentModel.Win32Exception)
		{
			return TimeSpan.Zero;
		}
	}

	private static void WriteReport(string folder, string kind, int pid, StringBuilder report)
	{
		Directory.CreateDirectory(folder);
		// Names carry the time only to the second, and File.WriteAllText overwrites, so two
		// reports of one kind and PID in the same second keep only the last.
		string name = kind + "-" + pid.ToString(CultureInfo.InvariantCulture) + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + ".txt";
		File.WriteAllText(Path.Combine(folder, name), report.ToString());
	}
}

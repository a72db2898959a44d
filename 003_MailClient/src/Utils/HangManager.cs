using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MacApi;
using MacApi.Posix;
using MailClient.ErrorReporter;
using MailClient.Logging;
using MailClient.Net;
using MailClient.UI;

namespace MailClient.Utils
{
	public class HangManager
	{
		private Tracing.GetProtocolLogDelegate originalGetProtocolLogImplementation;
		private readonly HangDetector detector;
		private readonly Dictionary<string, Tail> tails;
		private readonly object tailsLock;
		private readonly bool throwWhenDone;

# if MACOS
		private DateTime timestamp;
		private bool finished;
		private List<Foundation.NSObject> observers;
# endif

		public HangManager(bool start, bool throwWhenDone = false)
		{
			this.throwWhenDone = throwWhenDone;
			tails = new Dictionary<string, Tail>();
			tailsLock = new object();

			var tail = new Tail("Main", 1000);
			tails.Add("MainLog", tail);
			Log.AddAppender(new TailAppender(tail));

			RedirectLoggingWriters();
			RegisterEventHandlers();

			detector = new HangDetector(start: start);
			detector.HangDetected += OnHang;
			detector.StillHanging += OnStillHanging;
		}

		public void Terminate()
		{
			detector.Stop();
			detector.HangDetected -= OnHang;
			detector.StillHanging -= OnStillHanging;

			UnregisterEventHandlers();
			UnredirectLoggingWriters();
		}

		protected void RedirectLoggingWriters()
		{
			originalGetProtocolLogImplementation = Tracing.GetProtocolLogImplementation;
			Tracing.GetProtocolLogImplementation = GetLoggingWriter;
		}

		protected void UnredirectLoggingWriters()
		{
			if (originalGetProtocolLogImplementation != null)
			{
				Tracing.GetProtocolLogImplementation = originalGetProtocolLogImplementation;
			}
		}

		protected TextWriter GetLoggingWriter(string accountName, string protocolName, bool loggingEnabled)
		{
			Tail tail;
			var key = accountName + " - " + protocolName;
			var writer = originalGetProtocolLogImplementation?.Invoke(accountName, protocolName, loggingEnabled);
			lock (tailsLock)
			{
				if (tails.Remove(key, out tail))
				{
					tail.Enabled = false;
				}
				tail = new Tail(accountName + " - " + protocolName, 300);
				tails[key] = tail;
			}
			return new TextWriterTailProxy(writer, tail);
		}

		private void OnHang(object sender, EventArgs e)
		{
# if MACOS
			timestamp = DateTime.Now;
			lock (tailsLock)
			{
				foreach (var tail in tails)
				{
					tail.Value.Enabled = false;
				}
			}

			CreateHangLog();
			RunProfiler();
			finished = true;
# endif
		}

		private void OnStillHanging(object sender, EventArgs e)
		{
# if MACOS
			if (!finished)
			{
				return;
			}
			detector.Stop();
			var exception = new ApplicationHangedException();
			if (throwWhenDone)
			{
				throw exception;
			}
			Program.ErrorReporterFactory.Create().ReportException(exception, ReporterMode.Custom);
# endif
		}

		private void CreateHangLog()
		{
# if MACOS
			using (var hangLog = new StreamWriter(DesktopTracing.GetProtocolFilename("", "Hang")))
			{
				var process = Process.GetCurrentProcess();
				hangLog.WriteLine($"---- Hang: {timestamp.ToString("yyyy-MM-dd HH:mm:ss")} -------------------------");
				hangLog.WriteLine($"Application version: {BrandingUtils.ShortVersion}");
				hangLog.WriteLine($"Mono runtime version: {Integration.GetMonoRuntimeVersion()}");
				hangLog.WriteLine($"Max number of open files: {LibC.GetMaxNumberOfOpenFiles()}");
				hangLog.WriteLine($"CLR version: {Environment.Version}");
				hangLog.WriteLine($"Launch arguments: {string.Join(" ", Environment.GetCommandLineArgs())}");
				hangLog.WriteLine($"Up time: {DateTime.UtcNow - process.StartTime.ToUniversalTime()}");
				hangLog.WriteLine($"Initialized: {Program.Initialized}");
				hangLog.WriteLine($"ShuttingDown: {Program.ShuttingDown}");
				hangLog.WriteLine($"Accounts: {Program.AccountManager?.Accounts?.Count()}");
				hangLog.WriteLine($"Threads: {process.Threads.Count}");
				var handles = Integration.GetOpenFileHandlesByType();
				hangLog.WriteLine($"Handles: {Integration.Sum(handles)} [{string.Join(", ", handles.Select(pair => $"{pair.Key}:{pair.Value}"))}]");
				hangLog.WriteLine($"Memory: {process.PrivateMemorySize64}");
				hangLog.WriteLine($"CPU Time: {process.PrivilegedProcessorTime}");

				Dictionary<string, Tail> _tails;
				lock (tailsLock)
				{
					_tails = new Dictionary<string, Tail>(tails);
				}
				var detector = new ImpairDetector("ENTER, ", "EXIT, ", "RESET, ");
				foreach (var pair in _tails)
				{
					hangLog.WriteLine();
					hangLog.WriteLine($"---- Log: {pair.Key} -------------------------");
					hangLog.WriteLine(pair.Value);
					var lines = pair.Value.Queue;
					while (lines.Count > 0)
					{
						var line = lines.Dequeue();
						hangLog.WriteLine(line);
						detector.Process(line);
					}
				}
				hangLog.WriteLine();
				hangLog.WriteLine("---- Impaired enters/exits -------------------------");
				detector.WriteLine(hangLog);
			}
# endif
		}

		private void RunProfiler()
		{
# if MACOS
			PlatformRunProfiler();
# endif
		}

		private void RegisterEventHandlers()
		{
			NetworkAvailability.NetworkAvailabilityChanged += NetworkAvailabilityChanged;

# if MACOS
			PlatformRegisterHandlers();
# endif
		}

		private void UnregisterEventHandlers()
		{
			NetworkAvailability.NetworkAvailabilityChanged -= NetworkAvailabilityChanged;

# if MACOS
			PlatformUnregisterHandlers();
# endif
		}

		private void NetworkAvailabilityChanged(object sender, Accounts.OnlineStatusEventArgs e)
		{
			Log.WriteLine($"NetworkAvailabilityChanged: {e.Online}");
		}

# if MACOS
		private void PlatformRunProfiler()
		{
			MonoProfiling.Profile(10, CommonSettings.LogLocation);
		}

		private void PlatformRegisterHandlers()
		{
			observers = new List<Foundation.NSObject>();
			var center = Foundation.NSNotificationCenter.DefaultCenter;
			observers.Add(AppKit.NSWorkspace.Notifications.ObserveWillSleep(WillSleep));
			observers.Add(AppKit.NSWorkspace.Notifications.ObserveDidWake(DidWake));
			observers.Add(AppKit.NSWorkspace.Notifications.ObserveWillPowerOff(WillPowerOff));
		}

		private void PlatformUnregisterHandlers()
		{
			if (observers != null)
			{
				AppKit.NSWorkspace.SharedWorkspace.NotificationCenter.RemoveObservers(observers);
				observers.Clear();
				observers = null;
			}
		}

		private void DidWake(object sender, Foundation.NSNotificationEventArgs e)
		{
			Log.WriteLine("System did wake");
		}

		private void WillSleep(object sender, Foundation.NSNotificationEventArgs e)
		{
			Log.WriteLine("System will sleep");
		}

		private void WillPowerOff(object sender, Foundation.NSNotificationEventArgs e)
		{
			Log.WriteLine("System will power off");
		}
# endif
	}
}

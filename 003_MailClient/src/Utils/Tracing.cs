using System.Diagnostics;

namespace MailClient.Utils;

/// <summary>The application's trace switches and its log files: the main log and one per account protocol.</summary>
public static class Tracing
{
	/// <summary>Makes a writer for an account's protocol log; null when the account does not log.</summary>
	public delegate TextWriter? GetProtocolLogDelegate(string accountName, string protocolName, bool loggingEnabled);

	/// <summary>Gives the path of an account's protocol log file.</summary>
	public delegate string? GetProtocolFilenameDelegate(string accountName, string protocolName);

	public static TraceSwitch JavaScriptTrace { get; } = new("JavaScript", "Script messages of the browser views");

	public static TraceSwitch LicensingTrace { get; } = new("Licensing", "Licence checks");

	public static TraceSwitch SpellcheckTrace { get; } = new("Spellcheck", "Spell checking");

	public static TraceSwitch UpdateTrace { get; } = new("Update", "Update checks");

	/// <summary>Jabber (XMPP) traffic; verbose while the XMPP log is on.</summary>
	public static TraceSwitch XMPPTrace { get; } = new("XMPP", "Jabber (XMPP) protocol");

	/// <summary>The line written at the top of every log file.</summary>
	public static string FileHeader { get; set; } = string.Empty;

	/// <summary>Whether the main log is being written.</summary>
	public static bool TraceEnabled { get; set; }

	public static GetProtocolFilenameDelegate? GetProtocolFilenameImplementation { get; set; }

	public static GetProtocolLogDelegate GetProtocolLogImplementation { get; set; } = DefaultGetProtocolLog;

	/// <summary>The writer for an account's protocol log; null when the account does not log.</summary>
	public static TextWriter? GetProtocolLog(string accountName, string protocolName, bool loggingEnabled)
		=> GetProtocolLogImplementation(accountName, protocolName, loggingEnabled);

	private static TextWriter? DefaultGetProtocolLog(string accountName, string protocolName, bool loggingEnabled)
	{
		if (!loggingEnabled)
			return null;
		string? path = GetProtocolFilenameImplementation?.Invoke(accountName, protocolName);
		if (string.IsNullOrEmpty(path))
			return null;
		var writer = TextWriter.Synchronized(new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true });
		writer.WriteLine(FileHeader);
		return writer;
	}

	private static TextWriterTraceListener? mainListener;

	/// <summary>Starts writing the trace output to a main log file in <paramref name="logDirectory"/>.</summary>
	public static void InitializeLog(string logDirectory)
	{
		lock (typeof(Tracing))
		{
			if (mainListener != null)
				return;
			Directory.CreateDirectory(logDirectory);
			string path = Path.Combine(logDirectory, "main-" + DateTime.Now.ToString("yyyyMMdd-HHmmss", System.Globalization.CultureInfo.InvariantCulture) + ".log");
			var writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
			writer.WriteLine(FileHeader);
			mainListener = new TextWriterTraceListener(writer, "MainLog");
			Trace.Listeners.Add(mainListener);
			Trace.AutoFlush = true;
			TraceEnabled = true;
		}
	}

	/// <summary>
	/// Turns the main log on when the settings ask for any of the logs (database, import, XMPP, filters,
	/// hangs, security, updates); update checks are traced when their log is on.
	/// </summary>
	public static void EnableTracing(MailClient.Settings.Settings settings)
	{
		bool enabled = settings.LogUpdates;
		foreach (string key in new[] { "LogDatabase", "LogImport", "LogXMPP", "LogFilters", "LogAppHang", "LogSecurity" })
			enabled |= settings.GetDynamicKeyBoolValue(key, false);
		UpdateTrace.Level = settings.LogUpdates ? TraceLevel.Verbose : TraceLevel.Off;
		XMPPTrace.Level = settings.GetDynamicKeyBoolValue("LogXMPP", false) ? TraceLevel.Verbose : TraceLevel.Off;
		TraceEnabled = enabled;
	}
}

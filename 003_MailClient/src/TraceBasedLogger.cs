using System.Diagnostics;
using System.Text.RegularExpressions;

namespace MailClient;

/// <summary>A logger writing to the trace output, as far as its switch allows.</summary>
public class TraceBasedLogger<T> : ILogger<T>
{
	private readonly TraceSwitch traceSwitch;

	public TraceBasedLogger(TraceSwitch traceSwitch)
	{
		this.traceSwitch = traceSwitch;
	}

	public void LogError(Exception exception, string message)
		=> Trace.WriteLineIf(traceSwitch.TraceError, message + ": " + exception, typeof(T).Name);

	public void LogDebug(string message, params object?[] args)
	{
		if (!traceSwitch.TraceVerbose)
			return;
		int index = 0;
		string text = Regex.Replace(message, @"\{\w+\}", m => index < args.Length ? Convert.ToString(args[index++], System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty : m.Value);
		Trace.WriteLine(text, typeof(T).Name);
	}
}

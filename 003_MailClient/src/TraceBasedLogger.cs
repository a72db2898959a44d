/*
 * An ILogger that maps each LogLevel onto a level of a TraceSwitch. Enabled messages are written
 * with Trace.WriteLine, under the name of T as their category.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace MailClient;

/// <summary>A logger writing to the trace output, as far as its switch allows.</summary>
public class TraceBasedLogger<T> : ILogger<T>
{
	private readonly TraceSwitch traceSwitch;

	public TraceBasedLogger(TraceSwitch traceSwitch)
	{
		this.traceSwitch = traceSwitch;
	}

	/// <summary>
	/// Scopes are not supported, so null is returned.
	/// </summary>
	public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

	/// <summary>
	/// Critical and any other level fall through to TraceError.
	/// </summary>
	public bool IsEnabled(LogLevel logLevel) => logLevel switch
	{
		LogLevel.None => false,
		LogLevel.Trace or LogLevel.Debug => traceSwitch.TraceVerbose,
		LogLevel.Information => traceSwitch.TraceInfo,
		LogLevel.Warning => traceSwitch.TraceWarning,
		_ => traceSwitch.TraceError,
	};

	public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
	{
		if (!IsEnabled(logLevel))
			return;
		string text = formatter(state, exception);
		// The exception's full text is appended after the formatted message.
		if (exception != null)
			text += ": " + exception;
		Trace.WriteLine(text, typeof(T).Name);
	}
}

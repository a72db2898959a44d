namespace Xilium.CefGlue.WindowsForms;

/// <summary>
/// A message the page wrote to its console. Setting Handled keeps it from the default output.
/// </summary>
public class ConsoleMessageEventArgs : EventArgs
{
	public ConsoleMessageEventArgs(CefLogSeverity level, string message, string source, int line)
	{
		Level = level;
		Message = message;
		Source = source;
		Line = line;
	}

	public CefLogSeverity Level { get; }

	public string Message { get; }

	public string Source { get; }

	public int Line { get; }

	public bool Handled { get; set; }
}

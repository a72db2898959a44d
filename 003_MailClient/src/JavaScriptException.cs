namespace MailClient;

/// <summary>A script error in one of the application's browser views.</summary>
public class JavaScriptException : Exception
{
	public JavaScriptException(string message, string? sourceLine)
		: base(message)
	{
		SourceLine = sourceLine;
	}

	/// <summary>The line of script the error happened in, with its place.</summary>
	public string? SourceLine { get; }
}

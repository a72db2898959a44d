namespace Xilium.CefGlue;

/// <summary>
/// The process command line handed to the runtime.
/// </summary>
public sealed class CefMainArgs
{
	public CefMainArgs(string[] args)
	{
		Args = args ?? new string[0];
	}

	public string[] Args { get; }
}

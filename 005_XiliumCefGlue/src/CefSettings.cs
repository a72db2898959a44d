namespace Xilium.CefGlue;

/// <summary>
/// Process-wide settings given to CefRuntime.Initialize.
/// </summary>
public sealed class CefSettings
{
	public bool MultiThreadedMessageLoop { get; set; }
	public bool NoSandbox { get; set; }
	public int UncaughtExceptionStackSize { get; set; }
	public string Locale { get; set; }
	public string UserAgent { get; set; }
	/// <summary>
	/// Address loaded into a new browser that was given no start address.
	/// </summary>
	public string BlankUrl { get; set; }
	/// <summary>
	/// Base address for HTML loaded from a string without one.
	/// </summary>
	public string BaseUrl { get; set; }
	public CefLogSeverity LogSeverity { get; set; }
}

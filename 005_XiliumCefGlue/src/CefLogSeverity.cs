/*
 * Log levels 0 to 4 in order; Disable sits apart at 99.
 */
namespace Xilium.CefGlue;

public enum CefLogSeverity
{
	Default,
	Verbose,
	Info,
	Warning,
	Error,
	Disable = 99,
}

namespace MailClient.ErrorReporter;

/// <summary>
/// How a reported exception is handled; the flags combine (Report | Log).
/// </summary>
[Flags]
public enum ReporterMode
{
	Normal = 0,
	Silent = 1,
	Silently = Silent,
	Handled = 2,
	Inform = 4,
	Minimal = 8,
	ConsoleOnly = 16,
	Custom = 32,
	FatalError = 64,
	Log = 128,
	Write = Log,
	Report = 256,
	ReportNoUI = 512,
	StandAlone = 1024,
}

namespace MailClient.ErrorReporter;

public enum ReporterMode
{
	FatalError,
	Log,
	Normal,
	Report,
	ReportNoUI,
	Silent,
	Silently,
	StandAlone,
	Write,
}

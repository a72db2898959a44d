namespace MailClient.UI.ErrorReporter;

public class ErrorReporterUI
{
}

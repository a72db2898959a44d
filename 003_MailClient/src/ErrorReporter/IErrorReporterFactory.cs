namespace MailClient.ErrorReporter;

public interface IErrorReporterFactory
{
}

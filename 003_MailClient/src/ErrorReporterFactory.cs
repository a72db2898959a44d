namespace MailClient;

public class ErrorReporterFactory
{
}

namespace MailClient.ErrorReporter;

public class ErrorReporter
{
}

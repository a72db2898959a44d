/*
 * Declares a single Create method that returns an ErrorReporter.
 */
namespace MailClient.ErrorReporter;

public interface IErrorReporterFactory
{
	ErrorReporter Create();
}

namespace MailClient;

public interface IAccountWithTelemetryStatistics
{
}

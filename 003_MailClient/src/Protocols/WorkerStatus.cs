namespace MailClient.Protocols;

public class WorkerStatus
{
}

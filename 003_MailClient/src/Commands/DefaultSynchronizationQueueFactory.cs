namespace MailClient.Commands;

/// <summary>The synchronization queues of the desktop application.</summary>
public class DefaultSynchronizationQueueFactory : ISynchronizationQueueFactory
{
}

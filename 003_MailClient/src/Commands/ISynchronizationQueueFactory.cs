namespace MailClient.Commands;

/// <summary>Makes the queues that carry local changes to the servers.</summary>
public interface ISynchronizationQueueFactory
{
}

namespace MailClient.Storage.Synchronization;

public enum SynchronizationPriority
{
	High,
	Immediate,
	Low,
	Normal,
}

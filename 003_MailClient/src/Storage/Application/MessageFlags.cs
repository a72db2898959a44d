namespace MailClient.Storage.Application;

public enum MessageFlags
{
	Deleted,
	Deletion,
	Flagged,
	MailboxCopied,
	MdnMailSent,
	None,
	ReceiptRequested,
	VirtualArchiveItem,
}

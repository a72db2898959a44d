/*
 * Flags of a stored message: two taken from ItemFlags, the others from bit 32 up.
 */
using MailClient.Storage.Query;

namespace MailClient.Storage.Application;

[Flags]
public enum MessageFlags : ulong
{
	None = 0,
	Flagged = ItemFlags.Flagged,
	Deleted = ItemFlags.Deleted,
	Deletion = Deleted,
	MailboxCopied = 1UL << 32,
	MdnMailSent = 1UL << 33,
	ReceiptRequested = 1UL << 34,
	VirtualArchiveItem = 1UL << 35,
}

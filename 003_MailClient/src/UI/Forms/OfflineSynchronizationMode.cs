/*
 * Six offline synchronization modes; values run 0 to 5 in declaration order.
 */
namespace MailClient.UI.Forms;

public enum OfflineSynchronizationMode
{
	CompleteMessages,
	Full,
	FullPlusInMemory,
	Headers,
	HeadersOnly,
	None,
}

/*
 * Declares four prefetch kinds, numbered 0 to 3 in declaration order.
 */
namespace MailClient.Common.UI;

public enum PrefetchType
{
	All,
	AttachmentsAndHeader,
	Complete,
	Highest,
}

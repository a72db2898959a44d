/*
 * Declares four silent-mode values, numbered 0 to 3 in declaration order.
 */
namespace MailClient.Common.UI;

public enum SilentMode
{
	Interactive,
	NormalUI,
	Silent,
	SilentIfPossible,
}

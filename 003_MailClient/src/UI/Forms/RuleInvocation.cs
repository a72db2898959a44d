/*
 * Declares an enumeration whose only member is Receive.
 */
namespace MailClient.UI.Forms;

public enum RuleInvocation
{
	Receive,
}

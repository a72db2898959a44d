/*
 * Declares RuleScope with three members; Account is first, so it is the default.
 */
namespace MailClient.UI.Forms;

public enum RuleScope
{
	Account,
	All,
	Local,
}

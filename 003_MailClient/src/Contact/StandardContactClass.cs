/*
 * Contact classes; values follow declaration order, None being zero.
 */
namespace MailClient.Contact;

public enum StandardContactClass
{
	None,
	Disabled,
	Internet,
	NoAccess,
	Normal,
	Private,
	Public,
	ReadOnly,
	Undefined,
}

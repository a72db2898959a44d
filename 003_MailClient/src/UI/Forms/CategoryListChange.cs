/*
 * Enumeration with a single member, Add, and no other change named.
 */
namespace MailClient.UI.Forms;

public enum CategoryListChange
{
	Add,
}

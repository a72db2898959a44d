/*
 * An enum whose default value is Delete (0), not None (1).
 */
namespace MailClient.UI.Forms;

public enum MailAction
{
	Delete,
	None,
}

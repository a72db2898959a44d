/*
 * Declares an enumeration whose only member is Client.
 */
namespace MailClient.UI.Forms;

public enum Programs
{
	Client,
}

/*
 * Declares an enumeration whose only member is PARAM_DecryptedTextAttachment.
 */
namespace MailClient.UI.Forms;

public enum MailViewInternet
{
	PARAM_DecryptedTextAttachment,
}

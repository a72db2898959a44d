/*
 * Declares SubjectChangeType with two members, Prefix and Suffix.
 */
namespace MailClient.UI.Forms;

public enum SubjectChangeType
{
	Prefix,
	Suffix,
}

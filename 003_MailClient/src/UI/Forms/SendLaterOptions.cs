/*
 * Declares SendLaterOptions, which has only one member, Default.
 */
namespace MailClient.UI.Forms;

public enum SendLaterOptions
{
	Default,
}

/*
 * Declares SearchLimits, which has only one member, CommandMenu.
 */
namespace MailClient.UI.Forms;

public enum SearchLimits
{
	CommandMenu,
}

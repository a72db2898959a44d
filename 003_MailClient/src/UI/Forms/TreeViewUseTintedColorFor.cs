/*
 * Declares TreeViewUseTintedColorFor with three members; None is first, so its value is 0.
 */
namespace MailClient.UI.Forms;

public enum TreeViewUseTintedColorFor
{
	None,
	SelectedAndInbox,
	SelectedFolder,
}

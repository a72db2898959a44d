/*
 * Declares UndoSendOptions with two members, Default and Disabled.
 */
namespace MailClient.UI.Forms;

public enum UndoSendOptions
{
	Default,
	Disabled,
}

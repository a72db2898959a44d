/*
 * Eight members with implicit values in name order, not in order of seconds: Seconds10 is 1 and
 * Seconds3 is 4.
 */
namespace MailClient.UI.Forms;

public enum UndoSendOption
{
	None,
	Seconds10,
	Seconds15,
	Seconds20,
	Seconds3,
	Seconds30,
	Seconds45,
	Seconds5,
}

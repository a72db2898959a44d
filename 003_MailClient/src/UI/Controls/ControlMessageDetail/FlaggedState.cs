/*
 * The flag state of a message; only Unflagged is declared.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public enum FlaggedState
{
	Unflagged,
}

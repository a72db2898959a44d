/*
 * Declares Tone with three members; None is the middle one, so its value is 1.
 */
namespace MailClient.UI.Forms;

public enum Tone
{
	Formal,
	None,
	Strict,
}

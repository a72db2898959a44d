/*
 * An enum with two values: X (0, the default) and Y (1).
 */
namespace MailClient.UI.Forms;

public enum Location
{
	X,
	Y,
}

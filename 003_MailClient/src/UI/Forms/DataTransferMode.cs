/*
 * An enum of transfer modes whose only value is Auto.
 */
namespace MailClient.UI.Forms;

public enum DataTransferMode
{
	Auto,
}

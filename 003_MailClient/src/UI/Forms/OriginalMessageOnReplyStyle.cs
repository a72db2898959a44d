/*
 * Four ways to handle the original message on reply, numbered 0 to 3 in order.
 */
namespace MailClient.UI.Forms;

public enum OriginalMessageOnReplyStyle
{
	Attach,
	AttachAndDelete,
	Format,
	Quoted,
}

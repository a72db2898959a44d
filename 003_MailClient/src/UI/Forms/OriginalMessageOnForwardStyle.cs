/*
 * Three ways to handle the original message on forward: Attach, AttachAndDelete, Quoted.
 */
namespace MailClient.UI.Forms;

public enum OriginalMessageOnForwardStyle
{
	Attach,
	AttachAndDelete,
	Quoted,
}

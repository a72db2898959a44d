/*
 * Enumeration with one member, Authenticated, and no other state to name.
 */
namespace MailClient.UI.Forms;

public enum AuthorizationState
{
	Authenticated,
}

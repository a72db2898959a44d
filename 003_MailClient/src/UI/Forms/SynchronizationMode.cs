/*
 * Declares SynchronizationMode, which has only one member, RequiredOnly.
 */
namespace MailClient.UI.Forms;

public enum SynchronizationMode
{
	RequiredOnly,
}

/*
 * Declares a class with no members, state or behaviour.
 */
namespace MailClient.UI.Forms;

public class PstMessageBoxService
{
}

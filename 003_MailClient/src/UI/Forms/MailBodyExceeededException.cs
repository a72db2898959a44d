/*
 * An exception with no members, so it is created without a message.
 */
namespace MailClient.UI.Forms;

public class MailBodyExceeededException : Exception
{
}

/*
 * Declares an exception type that adds no members to Exception.
 */
namespace MailClient.UI.Forms;

public class ManagedItemException : Exception
{
}

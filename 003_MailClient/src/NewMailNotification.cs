/*
 * Declares an empty class with no members or behavior of its own.
 */
namespace MailClient;

public class NewMailNotification
{
}

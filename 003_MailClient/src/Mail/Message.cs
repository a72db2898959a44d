/*
 * Declares a public class Message that has no members of its own.
 */
namespace MailClient.Mail;

public class Message
{
}

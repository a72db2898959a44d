/*
 * Declares an empty generic class in the Spotlight namespace.
 */
namespace MailClient.Mac.Spotlight;

public class DbRepository<T>
{
}

/*
 * Declares an empty public class in the Spotlight namespace.
 */
namespace MailClient.Mac.Spotlight;

public class SingleFileDatabaseContext
{
}

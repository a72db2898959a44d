/*
 * Declares an empty class with no members and no state.
 */
namespace MailClient;

public class ArchivingScope
{
}

/*
 * Declares an empty interface in the Spotlight namespace with no members.
 */
namespace MailClient.Mac.Spotlight;

public interface IRepositoryBase
{
}

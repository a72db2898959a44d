/*
 * Declares an interface with no members, so implementers need no code for it.
 */
namespace MailClient.Utils;

public interface ICurrentCultureSource
{
}

/*
 * Declares an empty marker interface that adds no members to the types that implement it.
 */
namespace MailClient.Printing;

public interface IPrintView
{
}

/*
 * Declares an interface with no members; an implementing type takes on nothing.
 */
namespace MailClient;

public interface ICertificateSource
{
}

/*
 * Declares an interface with no members, so implementing it adds no obligations.
 */
namespace MailClient;

public interface ICertificatePasswordManager
{
}

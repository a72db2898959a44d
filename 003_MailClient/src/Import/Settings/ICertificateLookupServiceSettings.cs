/*
 * Declares an empty public interface, with no members to implement.
 */
namespace MailClient.Import.Settings;

public interface ICertificateLookupServiceSettings
{
}

/*
 * A language settings interface with no members, so implementing it requires nothing.
 */
namespace MailClient.Settings;

public interface ILanguageSettings
{
}

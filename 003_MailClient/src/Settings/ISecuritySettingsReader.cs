/*
 * Declares an empty interface that Settings implements; it defines no members.
 */
namespace MailClient.Settings;

public interface ISecuritySettingsReader
{
}

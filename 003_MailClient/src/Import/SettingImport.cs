/*
 * Declares an empty public class with no fields or methods.
 */
namespace MailClient.Import;

public class SettingImport
{
}

/*
 * Declares an empty class.
 */
namespace MailClient.Accounts;

public class DataFileAccountConfiguration
{
}

/*
 * Has no members; filters built from text leave their Name null.
 */
namespace MailClient.Storage.Filter;

public class FilterName
{
}

/*
 * An exception type that adds no members to Exception.
 */
namespace MailClient.Storage.Application;

public class CanUpdateItemFailedException : Exception
{
}

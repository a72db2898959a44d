/*
 * A static class that declares no members.
 */
namespace MailClient.Storage.Application;

public static class ActiveItems
{
}

/*
 * A static class with no members, in the tests namespace.
 */
namespace MailClient.Tests;

public static class Assert
{
}

namespace MailClient;

public static class StringEnumerableExtensions
{
}

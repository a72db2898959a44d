/*
 * An exception adding no members; only its type sets it apart.
 */
namespace MailClient;

public class DatabaseHasNewerVersionException : Exception
{
}

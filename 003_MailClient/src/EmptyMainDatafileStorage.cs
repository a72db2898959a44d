namespace MailClient;

public static class EmptyMainDatafileStorage
{
}

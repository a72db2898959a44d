namespace MailClient;

public static class CollectionsMarshal
{
}

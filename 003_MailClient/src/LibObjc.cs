namespace MailClient;

public static class LibObjc
{
}

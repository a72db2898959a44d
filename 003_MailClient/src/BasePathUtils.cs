namespace MailClient;

public static class BasePathUtils
{
}

namespace MailClient.UI;

public static class Win7TaskbarUtils
{
}

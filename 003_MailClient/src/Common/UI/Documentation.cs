namespace MailClient.Common.UI;

public static class Documentation
{
}

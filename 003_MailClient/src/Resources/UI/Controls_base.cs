namespace MailClient.Resources.UI;

public static class Controls_base
{
}

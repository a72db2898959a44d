namespace MailClient;

public static class FormApplicationClosing
{
}

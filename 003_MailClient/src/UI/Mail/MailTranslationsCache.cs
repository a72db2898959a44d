namespace MailClient.UI.Mail;

public static class MailTranslationsCache
{
}

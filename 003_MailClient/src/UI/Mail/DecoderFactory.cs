namespace MailClient.UI.Mail;

public static class DecoderFactory
{
}

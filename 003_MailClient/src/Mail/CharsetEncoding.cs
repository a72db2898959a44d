namespace MailClient.Mail;

public static class CharsetEncoding
{
}

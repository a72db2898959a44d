namespace MailClient.Interop.MailClientApplication;

public static class MailClientApplicationClient
{
}

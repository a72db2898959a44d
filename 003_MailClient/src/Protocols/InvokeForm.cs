namespace MailClient.Protocols;

public static class InvokeForm
{
}

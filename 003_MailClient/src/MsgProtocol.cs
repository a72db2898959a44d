namespace MailClient;

public static class MsgProtocol
{
}

namespace MailClient.Accounts.IM;

public interface IMFileTransfer
{
}

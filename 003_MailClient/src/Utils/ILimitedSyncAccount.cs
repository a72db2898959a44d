namespace MailClient.Utils;

public interface ILimitedSyncAccount
{
}

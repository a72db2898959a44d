namespace MailClient.Accounts;

public class OfflineReason
{
}

namespace MailClient.Updates;

public interface IUpdateManager
{
}

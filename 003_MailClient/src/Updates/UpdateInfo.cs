namespace MailClient.Updates;

public class UpdateInfo
{
}

namespace MailClient.Licensing;

public class UpgradePreCheck
{
}

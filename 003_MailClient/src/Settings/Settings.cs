namespace MailClient.Settings;

public class Settings
{
}

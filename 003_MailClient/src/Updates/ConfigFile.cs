namespace MailClient.Updates;

public class ConfigFile
{
}

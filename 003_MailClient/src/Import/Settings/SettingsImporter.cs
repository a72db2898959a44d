namespace MailClient.Import.Settings;

public class SettingsImporter
{
}

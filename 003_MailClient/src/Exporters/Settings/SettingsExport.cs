namespace MailClient.Exporters.Settings;

public class SettingsExport
{
}

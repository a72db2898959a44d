namespace MailClient.Settings;

public class FormServerSettingsNotification
{
}

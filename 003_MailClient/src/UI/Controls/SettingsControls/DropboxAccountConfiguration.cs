namespace MailClient.UI.Controls.SettingsControls;

public class DropboxAccountConfiguration
{
}

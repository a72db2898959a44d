namespace MailClient.UI.Controls.SettingsControls;

public class RemainingQuota
{
}

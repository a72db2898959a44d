namespace MailClient.UI.Forms;

public static class UISettingsManager
{
}

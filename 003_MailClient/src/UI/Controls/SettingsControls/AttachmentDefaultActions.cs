namespace MailClient.UI.Controls.SettingsControls;

public static class AttachmentDefaultActions
{
}

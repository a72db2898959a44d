namespace MailClient.UI.Shortcuts;

public class ControlSettingsShortcuts
{
}

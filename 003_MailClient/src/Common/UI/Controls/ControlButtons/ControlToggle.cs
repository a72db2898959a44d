namespace MailClient.Common.UI.Controls.ControlButtons;

public class ControlToggle
{
}

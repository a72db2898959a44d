namespace MailClient.UI.Controls.LeftSpine;

public class LeftSpineSidebarBox
{
}

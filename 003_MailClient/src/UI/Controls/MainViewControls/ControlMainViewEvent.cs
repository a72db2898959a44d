namespace MailClient.UI.Controls.MainViewControls;

public class ControlMainViewEvent
{
}

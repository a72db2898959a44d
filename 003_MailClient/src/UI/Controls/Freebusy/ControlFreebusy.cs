namespace MailClient.UI.Controls.Freebusy;

public class ControlFreebusy
{
}

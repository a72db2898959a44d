namespace MailClient.UI;

public class ControlToolbar
{
}

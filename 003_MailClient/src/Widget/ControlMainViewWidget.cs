namespace MailClient.Widget;

public class ControlMainViewWidget
{
}

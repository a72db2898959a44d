namespace MailClient.UI.Forms;

public class CommonControlAccessibleObject
{
}

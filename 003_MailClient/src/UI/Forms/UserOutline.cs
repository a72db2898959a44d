namespace MailClient.UI.Forms;

public static class UserOutline
{
}

namespace MailClient.UI.Forms;

public static class ActionButton
{
}

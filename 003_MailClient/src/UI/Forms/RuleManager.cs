namespace MailClient.UI.Forms;

public static class RuleManager
{
}

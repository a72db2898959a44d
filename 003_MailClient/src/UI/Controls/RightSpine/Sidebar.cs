namespace MailClient.UI.Controls.RightSpine;

public static class Sidebar
{
}

namespace MailClient.ThemeEditor.UI.Forms;

public static class TasksProvider
{
}

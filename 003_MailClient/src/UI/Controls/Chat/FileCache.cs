namespace MailClient.UI.Controls.Chat;

public static class FileCache
{
}

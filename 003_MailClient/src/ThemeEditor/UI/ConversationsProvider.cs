namespace MailClient.ThemeEditor.UI;

public static class ConversationsProvider
{
}

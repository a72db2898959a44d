namespace MailClient.ThemeEditor.UI;

public static class EventsProvider
{
}

namespace MailClient.ThemeEditor.UI.Controls;

public static class ContactsProvider
{
}

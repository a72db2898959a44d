namespace MailClient.Interop.ThemeEditor;

public static class ThemeEditorApplicationClient
{
}

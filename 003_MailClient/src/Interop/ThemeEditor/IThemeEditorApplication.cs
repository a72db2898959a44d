namespace MailClient.Interop.ThemeEditor;

public interface IThemeEditorApplication
{
}

namespace MailClient.Interop.ThemeEditor;

/// <summary>What another process may ask of a running theme editor.</summary>
public interface IThemeEditorApplication : IDisposable
{
	void Activate();
}

/*
 * Declares the commands another process can send to a running mail client; all return nothing
 * except ProcessId, Ping and PickThemeGroup, which give a value back.
 */
namespace MailClient.Interop.MailClientApplication;

/// <summary>
/// What another process may ask of a running mail client.
/// </summary>
public interface IMailClientApplication : IDisposable
{
	int ProcessId();

	string Ping();

	void Activate();

	void NewMessage(string mailto);

	void NewEvent();

	void NewTask();

	void NewContact();

	void NewNote();

	void NewChatMessage();

	void NewFormMain(UIElement uiElement);

	void OpenFile(string filename);

	void OpenFiles(string[] filenames);

	void OpenMessage(string filename);

	void MapiSendMail(string filename);

	void OpenUrl(string uriString);

	void OpenCustomUrl(string url);

	void Subscribe(string url);

	void StartBackup();

	void ProcessToastNotification(string args);

	void ApplyTheme(string themeFile);

	/// <summary>
	/// The only asynchronous member, because the chosen theme group comes back later.
	/// </summary>
	Task<string> PickThemeGroup();

	void Import(string file, string folder);
}

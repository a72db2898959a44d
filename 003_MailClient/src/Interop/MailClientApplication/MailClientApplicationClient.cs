/*
 * Finds the running instance of the program for a database by pinging it through distributed
 * notifications and, when one answers, returns a proxy that turns each IMailClientApplication call
 * into a posted notification. Commands are posted without waiting for a reply. Only Ping and
 * PickThemeGroup wait for an answer, and only up to the client's timeout. ProcessId does not ask
 * the instance at all; it looks for another local process with the same name.
 */
using Foundation;

namespace MailClient.Interop.MailClientApplication;

/// <summary>Reaches the instance of the program that already runs on a database (through its notification receiver).</summary>
public static class MailClientApplicationClient
{
	/// <summary>The running instance of the database, or null when none answers.</summary>
	public static IMailClientApplication? ConnectToPreviousInstance(string dbLocation)
	{
		var proxy = new Proxy(new DistributedNotificationClient(DistributedNotificationClient.MainReceiver, dbLocation));
		// Ping returns the name of the answer notification, which is null when nothing came back
		// in time; that null decides whether a proxy is handed out.
		return proxy.Ping() != null ? proxy : null;
	}

	/// <summary>Whether an instance runs on the database (it answers a ping).</summary>
	public static bool PreviousInstanceExists(string dbLocation)
	{
		// The proxy is built only for this ping and is then dropped.
		return new Proxy(new DistributedNotificationClient(DistributedNotificationClient.MainReceiver, dbLocation)).Ping() != null;
	}

	/// <summary>Passes the calls on to the running instance as notifications.</summary>
	private sealed class Proxy : IMailClientApplication
	{
		private readonly DistributedNotificationClient client;

		public Proxy(DistributedNotificationClient client)
		{
			this.client = client;
		}

		/// <summary>The process of the running instance: another process of this program.</summary>
		public int ProcessId()
		{
			var current = System.Diagnostics.Process.GetCurrentProcess();
			// Takes the first process with this program's name other than the current one; 0 when
			// there is none.
			var other = System.Diagnostics.Process.GetProcessesByName(current.ProcessName).FirstOrDefault(p => p.Id != current.Id);
			return other?.Id ?? 0;
		}

		/// <summary>The instance's answer to a ping, or null when it does not answer.</summary>
		public string Ping() => client.Request("Ping", _ => true)?.Name!;

		public void Activate() => client.Post("Activate");

		public void NewMessage(string mailto) => client.Post("NewMessage", ("mailto", new NSString(mailto ?? string.Empty)));

		public void NewEvent() => client.Post("NewEvent");

		public void NewTask() => client.Post("NewTask");

		public void NewContact() => client.Post("NewContact");

		public void NewNote() => client.Post("NewNote");

		public void NewChatMessage() => client.Post("NewChatMessage");

		/// <summary>
		/// Sends the enum member's name, such as Calendar, as text.
		/// </summary>
		public void NewFormMain(UIElement uiElement) => client.Post("NewFormMain", ("uiElement", new NSString(uiElement.ToString())));

		public void OpenFile(string filename) => client.Post("OpenFile", ("filename", new NSString(filename ?? string.Empty)));

		/// <summary>
		/// A null array is sent as an empty NSArray; each file name becomes one NSString element.
		/// </summary>
		public void OpenFiles(string[] filenames) => client.Post("OpenFiles", ("filenames", NSArray.FromNSObjects((filenames ?? Array.Empty<string>()).Select(f => (NSObject?)new NSString(f)).ToArray())));

		public void OpenMessage(string filename) => client.Post("OpenMessage", ("filename", new NSString(filename ?? string.Empty)));

		public void MapiSendMail(string filename) => client.Post("MapiSendMail", ("filename", new NSString(filename ?? string.Empty)));

		public void OpenUrl(string uriString) => client.Post("OpenUrl", ("url", new NSString(uriString ?? string.Empty)));

		public void OpenCustomUrl(string url) => client.Post("OpenCustomUrl", ("url", new NSString(url ?? string.Empty)));

		public void Subscribe(string url) => client.Post("Subscribe", ("url", new NSString(url ?? string.Empty)));

		public void StartBackup() => client.Post("StartBackup");

		public void ProcessToastNotification(string args) => client.Post("ProcessToastNotification", ("args", new NSString(args ?? string.Empty)));

		public void ApplyTheme(string themeFile) => client.Post("ApplyTheme", ("themeFile", new NSString(themeFile ?? string.Empty)));

		public Task<string> PickThemeGroup()
		{
			// Runs on a worker thread because Request blocks until the answer arrives or the
			// timeout passes.
			return Task.Run(() =>
			{
				// A new reply name for each call, so the isAnswer filter accepts only the reply to
				// this request and not one meant for another pick.
				string responseName = "ThemeGroupPicked." + Guid.NewGuid().ToString("N");
				const string resultKey = "themeGroup";
				var answer = client.Request("PickThemeGroup", n => n.Name == responseName,
					("responseNotificationName", new NSString(responseName)), ("resultKey", new NSString(resultKey)));
				// Empty when no reply arrived within the timeout.
				return answer?.GetString(resultKey) ?? string.Empty;
			});
		}

		public void Import(string file, string folder) => client.Post("Import", ("file", new NSString(file ?? string.Empty)), ("folder", new NSString(folder ?? string.Empty)));

		/// <summary>
		/// Nothing to release: Request removes its own observer, so the client holds none between
		/// calls.
		/// </summary>
		public void Dispose()
		{
		}
	}
}

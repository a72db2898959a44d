namespace MailClient.Interop.ThemeEditor;

/// <summary>Reaches the theme editor that already runs on a database (through the notification receiver of the theme editor).</summary>
public static class ThemeEditorApplicationClient
{
	/// <summary>The key the theme editor's receiver listens at.</summary>
	private static string Receiver => DistributedNotificationClient.MainReceiver + ".themeeditor";

	/// <summary>The running theme editor, or null when none answers.</summary>
	public static IThemeEditorApplication? ConnectToPreviousInstance(string dbLocation)
	{
		var client = new DistributedNotificationClient(Receiver, dbLocation ?? string.Empty);
		return client.Request("Ping", _ => true) != null ? new Proxy(client) : null;
	}

	private sealed class Proxy : IThemeEditorApplication
	{
		private readonly DistributedNotificationClient client;

		public Proxy(DistributedNotificationClient client)
		{
			this.client = client;
		}

		public void Activate() => client.Post("Activate");

		public void Dispose()
		{
		}
	}
}

using MailClient.Storage.Application;
using MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

namespace MailClient.ThemeEditor.UI;

/// <summary>
/// The sample conversations of the message list preview, kept in the inbox of the editor's own
/// temporary database: a thread of a message and its reply, and two single messages.
/// </summary>
public static class ConversationsProvider
{
	private const string FolderName = "Inbox";

	/// <summary>
	/// Fills the sample inbox once (the editor's database starts empty).
	/// </summary>
	public static void SetUpConversations()
	{
		Folder folder = GetMailFolder();
		if (folder.MailItems.HasAny())
			return;
		const string john = "John Doe <john.doe@example.com>";
		const string janice = "Janice Wheeler <janice.wheeler@example.com>";
		const string jim = "Jim Faulkner <jim.faulkner@example.com>";
		DateTime now = DateTime.Now;
		string threadId = Guid.NewGuid().ToString("N") + "@example.com";
		folder.MailItems.Add(MailItemProvider.CreateMailItem("Project plan", jim, john, now.AddDays(-1),
			"Hi John,\r\n\r\nplease find the project plan below.\r\n\r\nJim\r\n", null, threadId));
		folder.MailItems.Add(MailItemProvider.CreateMailItem("Re: Project plan", janice, john + ", " + jim, now.AddHours(-5),
			"Thanks Jim, it looks good.\r\n\r\nJanice\r\n", threadId));
		folder.MailItems.Add(MailItemProvider.CreateMailItem("Quarterly report", janice, john, now.AddHours(-2),
			"Hello John,\r\n\r\nthe quarterly report is ready.\r\n\r\nJanice\r\n"));
		folder.MailItems.Add(MailItemProvider.CreateMailItem("Team meeting", jim, john, now.AddMinutes(-30),
			"The team meeting moves to 10 o'clock.\r\n\r\nJim\r\n"));
	}

	/// <summary>
	/// The inbox of the sample messages, in the local account.
	/// </summary>
	public static Folder GetMailFolder()
	{
		return MailClient.Program.AccountManager.FallbackMailAccount.FolderCache.GetOrCreateFolder(FolderName, FolderType.Inbox, SpecialFolderType.Inbox);
	}
}

using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.ThemeEditor.UI;

/// <summary>
/// The chat of the chat preview: the local chat folder that keeps the sample conversation and the
/// chat account it runs on.
/// </summary>
public static class ChatProvider
{
	private const string FolderName = "Chat";

	/// <summary>
	/// Makes the local chat folder of the sample conversation (the editor's database starts empty).
	/// </summary>
	public static void SetUpChat()
	{
		GetChatFolder();
	}

	/// <summary>
	/// The folder of the sample chat messages, in the local account.
	/// </summary>
	public static Folder GetChatFolder()
	{
		return MailClient.Program.AccountManager.FallbackMailAccount.FolderCache.GetOrCreateFolder(FolderName, FolderType.Chat);
	}

	/// <summary>
	/// The chat account the preview's channel belongs to: the first chat account of the local
	/// store.
	/// </summary>
	public static IIMAccount GetIMAccount()
	{
		return MailClient.Program.AccountManager.LocalIMAccounts.First();
	}
}

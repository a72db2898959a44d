using System.Collections.Concurrent;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The clients shared in chats, by the account they belong to and their name.
/// </summary>
public static class ClientManager
{
	private static readonly ConcurrentDictionary<(string Account, string Name), ChatClient> clients = new ConcurrentDictionary<(string, string), ChatClient>();

	/// <summary>Makes the client known for the account (replacing one of the same name).</summary>
	public static void Register(string accountId, ChatClient client)
	{
		clients[(accountId, client.Name.ToLowerInvariant())] = client;
	}

	/// <summary>The client of the account with the name, or null when none is known.</summary>
	public static Task<ChatClient?> GetClientForAccountAsync(string accountId, string clientName)
	{
		clients.TryGetValue((accountId, (clientName ?? string.Empty).ToLowerInvariant()), out var client);
		return Task.FromResult(client);
	}
}

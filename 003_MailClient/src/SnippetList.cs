using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Data;

namespace MailClient;

/// <summary>The user's snippets, kept in the profile's data store.</summary>
public class SnippetList : BaseSnippetList
{
	public SnippetList(DataStore dataStore)
		: base(dataStore)
	{
	}
}

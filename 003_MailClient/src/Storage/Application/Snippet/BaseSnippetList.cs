using System.Collections;
using MailClient.Storage.Data;
using MailClient.Storage.Snippet.Data;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Snippet;

/// <summary>
/// The user's snippets (signatures, quick texts, articles), kept in the data store's snippets table.
/// </summary>
public abstract class BaseSnippetList : IEnumerable<Snippet>, IDisposable
{
	readonly DataStore dataStore;
	readonly List<Snippet> snippets = new List<Snippet>();

	protected BaseSnippetList(DataStore dataStore)
	{
		this.dataStore = dataStore;
		using var connection = dataStore.OpenConnection();
		DataStore.Execute(connection, "CREATE TABLE IF NOT EXISTS snippets (id TEXT PRIMARY KEY, payload TEXT NOT NULL)");
		using var command = DataStore.CreateCommand(connection, "SELECT payload FROM snippets");
		using var reader = command.ExecuteReader();
		while (reader.Read())
			if (JsonConvert.DeserializeObject<Snippet>(reader.GetString(0)) is { } snippet)
				snippets.Add(snippet);
	}

	public IReadOnlyList<Snippet> Signatures => Of(SnippetType.Signature);

	public IReadOnlyList<Snippet> QuickTexts => Of(SnippetType.QuickText, SnippetType.Quicktext);

	public IReadOnlyList<Snippet> SortedSignatures => Sorted(Signatures);

	public IReadOnlyList<Snippet> SortedQuickTexts => Sorted(QuickTexts);

	IReadOnlyList<Snippet> Of(params SnippetType[] types)
	{
		lock (snippets)
			return snippets.Where(s => types.Contains(s.Type)).ToList();
	}

	static IReadOnlyList<Snippet> Sorted(IEnumerable<Snippet> list) =>
		list.OrderBy(s => s.Order).ThenBy(s => s.Name, StringComparer.CurrentCultureIgnoreCase).ToList();

	public Snippet? GetByUniqueId(Guid uniqueId)
	{
		lock (snippets)
			return snippets.FirstOrDefault(s => s.UniqueId == uniqueId);
	}

	public Snippet? GetByUniqueId(Guid? uniqueId) => uniqueId is Guid id ? GetByUniqueId(id) : null;

	/// <summary>The snippet whose id is written in a setting as text; none when the text is empty or no id.</summary>
	public Snippet? GetByUniqueId(string? uniqueId) => Guid.TryParse(uniqueId, out Guid id) ? GetByUniqueId(id) : null;

	/// <summary>Stores a new or changed snippet.</summary>
	public void Add(Snippet snippet) => AddAndReturn(snippet);

	public Snippet AddAndReturn(Snippet snippet)
	{
		lock (snippets)
		{
			if (!snippets.Contains(snippet))
				snippets.Add(snippet);
			using var connection = dataStore.OpenConnection();
			DataStore.Execute(connection, "INSERT OR REPLACE INTO snippets (id, payload) VALUES (@p0, @p1)", snippet.UniqueId.ToString(), JsonConvert.SerializeObject(snippet));
		}
		return snippet;
	}

	public bool Remove(Snippet snippet)
	{
		lock (snippets)
		{
			if (!snippets.Remove(snippet))
				return false;
			using var connection = dataStore.OpenConnection();
			DataStore.Execute(connection, "DELETE FROM snippets WHERE id = @p0", snippet.UniqueId.ToString());
			return true;
		}
	}

	/// <summary>The HTML that inserts a signature (its styles and body, then the appended text if any).</summary>
	public static string GetSignatureCode(Snippet? signature, string? appendedText = null, string? separator = null)
	{
		var body = signature?.Body ?? string.Empty;
		if (string.IsNullOrEmpty(appendedText))
			return body;
		return body + (separator ?? "<br>") + appendedText;
	}

	public IEnumerator<Snippet> GetEnumerator()
	{
		lock (snippets)
			return snippets.ToList().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>Forgets the snippets kept in memory (they stay in the data store).</summary>
	public void Dispose()
	{
		lock (snippets)
			snippets.Clear();
	}
}

using System.Collections;
using MailClient.Attachments;
using MailClient.Storage.Data;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Template;

/// <summary>
/// The user's mail templates, kept in the data store's templates table.
/// </summary>
public class TemplateList : IEnumerable<Template>, IDisposable
{
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		Error = (sender, e) =>
		{
			DataStore.Log("Template value not stored: " + e.ErrorContext.Path + ": " + e.ErrorContext.Error.Message);
			e.ErrorContext.Handled = true;
		},
	};

	readonly DataStore dataStore;
	readonly List<Template> templates = new List<Template>();

	public TemplateList(DataStore dataStore, Func<string, string> mimeTypeFromFileName, Func<List<IAttachment>, object> embeddingRewriterFactory)
	{
		this.dataStore = dataStore;
		MimeTypeFromFileName = mimeTypeFromFileName;
		EmbeddingRewriterFactory = embeddingRewriterFactory;
		using var connection = dataStore.OpenConnection();
		DataStore.Execute(connection, "CREATE TABLE IF NOT EXISTS templates (id TEXT PRIMARY KEY, payload TEXT NOT NULL)");
		using var command = DataStore.CreateCommand(connection, "SELECT payload FROM templates");
		using var reader = command.ExecuteReader();
		while (reader.Read())
			if (JsonConvert.DeserializeObject<Template>(reader.GetString(0), settings) is { } template)
				templates.Add(template);
	}

	/// <summary>Tells the MIME type of an attachment by its file name.</summary>
	public Func<string, string> MimeTypeFromFileName { get; }

	/// <summary>Makes the HTML rewriter that embeds a template's images as the given attachments.</summary>
	public Func<List<IAttachment>, object> EmbeddingRewriterFactory { get; }

	public int Count
	{
		get { lock (templates) return templates.Count; }
	}

	/// <summary>The templates by priority, then name.</summary>
	public IReadOnlyList<Template> Sorted
	{
		get { lock (templates) return templates.OrderBy(t => t.Priority).ThenBy(t => t.Name, StringComparer.CurrentCultureIgnoreCase).ToList(); }
	}

	public Template? GetByUniqueId(Guid? uniqueId)
	{
		lock (templates)
			return uniqueId is Guid id ? templates.FirstOrDefault(t => t.UniqueId == id) : null;
	}

	/// <summary>The template whose id is written in a setting as text; none when the text is empty or no id.</summary>
	public Template? GetByUniqueId(string? uniqueId) => GetByUniqueId(Guid.TryParse(uniqueId, out Guid id) ? id : (Guid?)null);

	/// <summary>Stores a new or changed template.</summary>
	public void Add(Template template)
	{
		lock (templates)
		{
			if (!templates.Contains(template))
				templates.Add(template);
			using var connection = dataStore.OpenConnection();
			DataStore.Execute(connection, "INSERT OR REPLACE INTO templates (id, payload) VALUES (@p0, @p1)", template.UniqueId.ToString(), JsonConvert.SerializeObject(template, settings));
		}
	}

	public IEnumerator<Template> GetEnumerator()
	{
		lock (templates)
			return templates.ToList().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>Forgets the templates kept in memory (they stay in the data store).</summary>
	public void Dispose()
	{
		lock (templates)
			templates.Clear();
	}
}

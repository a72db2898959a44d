using System.Text;
using System.Text.RegularExpressions;
using MailClient.Storage.Snippet.Data;

namespace MailClient.Storage.Application.Snippet;

/// <summary>
/// A piece of HTML the user inserts: a signature, a quick text or an article; with its own styles.
/// </summary>
public class Snippet : SnippetBase
{
	public Snippet(SnippetType type, string name, int order, bool allowEdit, string body, string styles)
	{
		Type = type;
		Name = name;
		Order = order;
		AllowEdit = allowEdit;
		Body = body ?? string.Empty;
		Styles = styles ?? string.Empty;
	}

	public Guid UniqueId { get; set; } = Guid.NewGuid();

	public SnippetType Type { get; set; }

	/// <summary>Where the snippet comes in its list.</summary>
	public int Order { get; set; }

	/// <summary>False for a snippet that the user may not change (one kept on a server).</summary>
	public bool AllowEdit { get; set; }

	/// <summary>The HTML of the snippet.</summary>
	public string Body { get; set; }

	/// <summary>The CSS that the body uses.</summary>
	public string Styles { get; set; }

	/// <summary>The account whose server keeps the snippet, or null for a local one.</summary>
	[Newtonsoft.Json.JsonIgnore]
	public object? Account { get; set; }

	static readonly Regex styleElement = new Regex(@"<style[^>]*>(.*?)</style>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
	static readonly Regex bodyElement = new Regex(@"<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

	/// <summary>Reads a snippet from an HTML file: the style elements become its styles, the body its body.</summary>
	public static Snippet FromStream(Stream stream, SnippetType type)
	{
		string html;
		using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
			html = reader.ReadToEnd();
		var styles = string.Join(Environment.NewLine, styleElement.Matches(html).Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
		var body = bodyElement.Match(html) is { Success: true } match ? match.Groups[1].Value : styleElement.Replace(html, string.Empty);
		return new Snippet(type, string.Empty, 0, true, body.Trim(), styles);
	}
}

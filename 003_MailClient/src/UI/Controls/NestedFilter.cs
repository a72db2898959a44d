using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using MailClient.Utils;

namespace MailClient.UI.Controls;

/// <summary>
/// Turns plain text into HTML through a chain of filters: each filter writes the parts it
/// recognizes (links, e-mail addresses, line ends, emoticons...) as HTML and hands the rest of the
/// text on to the next filter; the text left after the last filter is written escaped.
/// </summary>
public static class NestedFilter
{
	/// <summary>
	/// Web addresses (http, https, ftp or starting with www.) become links.
	/// </summary>
	public static readonly INestedFilter HtmlLinksNestedFilter = new RegexLinkFilter(
		new Regex(@"\b(?:(?:https?|ftp)://|www\.)[^\s<>""']+[^\s<>""'.,;:!?)\]}]", RegexOptions.IgnoreCase | RegexOptions.Compiled),
		match => match.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + match : match);

	/// <summary>
	/// E-mail addresses become mailto links.
	/// </summary>
	public static readonly INestedFilter EmailsNestedFilter = new RegexLinkFilter(
		new Regex(@"\b[A-Z0-9._%+\-]+@[A-Z0-9.\-]+\.[A-Z]{2,}\b", RegexOptions.IgnoreCase | RegexOptions.Compiled),
		match => "mailto:" + match);

	/// <summary>
	/// Line ends become line breaks.
	/// </summary>
	public static readonly INestedFilter LineEndingsNestedFilter = new LineEndingsFilter();

	/// <summary>
	/// The HTML of the text after the filters, in their order.
	/// </summary>
	public static string FilterToHtml(string? content, params INestedFilter[] filters)
	{
		var builder = new StringBuilder();
		var settings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, OmitXmlDeclaration = true };
		using (XmlWriter writer = XmlWriter.Create(builder, settings))
		{
			Apply(content ?? string.Empty, filters, 0, writer);
		}
		return builder.ToString();
	}

	private static void Apply(string text, INestedFilter[] filters, int index, XmlWriter writer)
	{
		if (text.Length == 0)
			return;
		if (filters == null || index >= filters.Length)
		{
			writer.WriteString(text);
			return;
		}
		INestedFilter? filter = filters[index];
		if (filter == null)
		{
			Apply(text, filters, index + 1, writer);
			return;
		}
		// The filter writes what it recognizes itself; the parts between are passed on as they
		// come, so the output keeps the order of the text.
		foreach (string part in filter.ProcessInput(text, writer))
			Apply(part, filters, index + 1, writer);
	}

	private sealed class RegexLinkFilter : INestedFilter
	{
		private readonly Regex regex;
		private readonly Func<string, string> getHref;

		public RegexLinkFilter(Regex regex, Func<string, string> getHref)
		{
			this.regex = regex;
			this.getHref = getHref;
		}

		public IEnumerable<string> ProcessInput(string text, XmlWriter xmlWriter)
		{
			int position = 0;
			foreach (Match match in regex.Matches(text))
			{
				if (match.Index > position)
					yield return text.Substring(position, match.Index - position);
				xmlWriter.WriteStartElement("a");
				xmlWriter.WriteAttributeString("href", getHref(match.Value));
				xmlWriter.WriteString(match.Value);
				xmlWriter.WriteEndElement();
				position = match.Index + match.Length;
			}
			if (position < text.Length)
				yield return text.Substring(position);
		}
	}

	private sealed class LineEndingsFilter : INestedFilter
	{
		public IEnumerable<string> ProcessInput(string text, XmlWriter xmlWriter)
		{
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					xmlWriter.WriteStartElement("br");
					xmlWriter.WriteEndElement();
				}
				yield return lines[i];
			}
		}
	}
}

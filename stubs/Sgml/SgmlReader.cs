// Stand-in for the SgmlReader library: reads HTML (a document or a fragment) as a sequence of
// XML nodes. HtmlAgilityPack parses the markup; the reader walks its nodes in document order.
using System.Xml;
using HtmlAgilityPack;

namespace Sgml;

public class SgmlReader : IDisposable
{
	private IEnumerator<(XmlNodeType Type, string Name, string Value, HtmlNode? Node)>? nodes;

	/// <summary>
	/// The document type the markup is read as (HTML).
	/// </summary>
	public string? DocType { get; set; }

	/// <summary>
	/// Whether the input is a fragment rather than a whole document; both are read alike.
	/// </summary>
	public bool Fragment { get; set; }

	public TextReader? InputStream { get; set; }

	public XmlNodeType NodeType => nodes?.Current.Type ?? XmlNodeType.None;

	public string Name => nodes?.Current.Name ?? string.Empty;

	/// <summary>
	/// The text of a text, whitespace or comment node; empty for the others.
	/// </summary>
	public string Value => nodes?.Current.Value ?? string.Empty;

	/// <summary>
	/// Whether the element has no content (and so no end element follows it).
	/// </summary>
	public bool IsEmptyElement => NodeType == XmlNodeType.Element && !(nodes?.Current.Node?.HasChildNodes ?? false);

	/// <summary>
	/// The value of the element's attribute, or null when it has none of that name.
	/// </summary>
	public string? GetAttribute(string name)
	{
		HtmlNode? node = NodeType == XmlNodeType.Element ? nodes?.Current.Node : null;
		HtmlAttribute? attribute = node?.Attributes[name];
		return attribute == null ? null : HtmlEntity.DeEntitize(attribute.Value);
	}

	/// <summary>
	/// Moves to the next node; false at the end.
	/// </summary>
	public virtual bool Read()
	{
		if (nodes == null)
		{
			var document = new HtmlDocument();
			document.LoadHtml(InputStream?.ReadToEnd() ?? string.Empty);
			nodes = Walk(document.DocumentNode).GetEnumerator();
		}
		return nodes.MoveNext();
	}

	public void Dispose()
	{
		InputStream?.Dispose();
		nodes?.Dispose();
	}

	private static IEnumerable<(XmlNodeType, string, string, HtmlNode?)> Walk(HtmlNode parent)
	{
		foreach (var node in parent.ChildNodes)
		{
			switch (node.NodeType)
			{
				case HtmlNodeType.Element:
					yield return (XmlNodeType.Element, node.Name, string.Empty, node);
					if (node.HasChildNodes)
					{
						foreach (var child in Walk(node))
						{
							yield return child;
						}
						yield return (XmlNodeType.EndElement, node.Name, string.Empty, node);
					}
					break;
				case HtmlNodeType.Text:
					var text = HtmlEntity.DeEntitize(((HtmlTextNode)node).Text);
					yield return (string.IsNullOrWhiteSpace(text) ? XmlNodeType.Whitespace : XmlNodeType.Text, string.Empty, text, node);
					break;
				case HtmlNodeType.Comment:
					yield return (XmlNodeType.Comment, string.Empty, ((HtmlCommentNode)node).Comment, node);
					break;
			}
		}
	}
}

using System.Text;
using MailClient.HtmlOperations;

namespace MailClient.UI;

/// <summary>
/// Builds the scripts the program runs in its browser views: adding a style sheet, replacing the
/// signature of a message being written, and quoting text as a script string.
/// </summary>
public static class WebBrowserJsUtils
{
	/// <summary>The id of the element that holds the signature in a message being written.</summary>
	public const string SignatureElementId = "signature";

	/// <summary>A script string literal (in double quotes) holding the text.</summary>
	public static string GetJavaScriptStringLiteral(string text)
		=> "\"" + (text ?? string.Empty).JavaScriptStringEncodeNoXmlEmbed() + "\"";

	/// <summary>A script that adds the style sheet to the page's head.</summary>
	public static string GenerateInsertNewStyleJS(string css) => GenerateInsertNewStyleJS(css, null);

	/// <summary>
	/// A script that adds the style sheet to the page's head. With an id, a style element of that
	/// id is replaced instead of a second one being added, so the script can run again after the
	/// style changed.
	/// </summary>
	public static string GenerateInsertNewStyleJS(string css, string id)
	{
		var script = new StringBuilder();
		script.Append("(function(css, id){")
			.Append("var doc = document; var head = doc.head || doc.getElementsByTagName('head')[0] || doc.documentElement;")
			.Append("var style = id ? doc.getElementById(id) : null;")
			.Append("if (!style) { style = doc.createElement('style'); style.type = 'text/css'; if (id) style.id = id; head.appendChild(style); }")
			.Append("style.textContent = css;")
			.Append("})(")
			.Append(GetJavaScriptStringLiteral(css))
			.Append(", ")
			.Append(string.IsNullOrEmpty(id) ? "null" : GetJavaScriptStringLiteral(id))
			.Append(");");
		return script.ToString();
	}

	/// <summary>
	/// A script that puts the signature HTML in place of the signature of the message being
	/// written; a message without one gets the signature at its end.
	/// </summary>
	public static string GetReplaceSignatureJS(string signatureHtml)
	{
		var script = new StringBuilder();
		script.Append("(function(html, id){")
			.Append("var doc = document; var body = doc.body; if (!body) return;")
			.Append("var signature = doc.getElementById(id);")
			.Append("if (!signature) { signature = doc.createElement('div'); signature.id = id; body.appendChild(signature); }")
			.Append("signature.innerHTML = html;")
			.Append("if (!html) { signature.parentNode.removeChild(signature); }")
			.Append("})(")
			.Append(GetJavaScriptStringLiteral(signatureHtml))
			.Append(", ")
			.Append(GetJavaScriptStringLiteral(SignatureElementId))
			.Append(");");
		return script.ToString();
	}
}

using System.Globalization;
using System.Text;

namespace MailClient.HtmlOperations;

/// <summary>Writes values as JavaScript literals, for scripts run in the message views.</summary>
public static class JsUtils
{
	/// <summary>A script that evaluates to the text content of the document.</summary>
	public const string GetContentTextJs = "(function(){ return document.body ? document.body.innerText : ''; })()";

	/// <summary>
	/// The text escaped for a JavaScript string literal (either quote kind) that is itself put
	/// inside HTML or XML: besides quotes, backslashes and line breaks, &lt;, &gt; and &amp; are escaped.
	/// </summary>
	public static string JavaScriptStringEncode(this string? value)
	{
		var sb = new StringBuilder();
		AppendJavaScriptStringEncode(sb, value, true);
		return sb.ToString();
	}

	/// <summary>
	/// The text escaped for a JavaScript string literal run directly (not embedded in markup). With
	/// <paramref name="component"/>, "&lt;/" is escaped too so that the literal cannot end an enclosing script element.
	/// </summary>
	public static string JavaScriptStringEncodeNoXmlEmbed(this string? value, bool component = true)
	{
		var sb = new StringBuilder();
		AppendJavaScriptStringEncode(sb, value, false);
		return component ? sb.Replace("</", "<\\/").ToString() : sb.ToString();
	}

	/// <summary>Appends the text escaped as by <see cref="JavaScriptStringEncode(string)"/>.</summary>
	public static void AppendJavaScriptStringEncode(StringBuilder sb, string? value) => AppendJavaScriptStringEncode(sb, value, true);

	private static void AppendJavaScriptStringEncode(StringBuilder sb, string? value, bool forMarkup)
	{
		if (string.IsNullOrEmpty(value))
			return;
		foreach (char c in value!)
		{
			switch (c)
			{
				case '\\': sb.Append("\\\\"); break;
				case '\'': sb.Append("\\'"); break;
				case '"': sb.Append("\\\""); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\u2028': sb.Append("\\u2028"); break;
				case '\u2029': sb.Append("\\u2029"); break;
				case '<' when forMarkup: sb.Append("\\u003c"); break;
				case '>' when forMarkup: sb.Append("\\u003e"); break;
				case '&' when forMarkup: sb.Append("\\u0026"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					else
						sb.Append(c);
					break;
			}
		}
	}

	public static string ToJS(this bool value) => value ? "true" : "false";

	public static string ToJS(this int value) => value.ToString(CultureInfo.InvariantCulture);

}

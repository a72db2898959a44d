using System.Text;

namespace MailClient.Storage.Application.Mail;

/// <summary>
/// Writes text into a JavaScript string literal being built: quotes, backslashes and line breaks are escaped
/// (only line breaks when onlyCheckNewline is set), and "&lt;/" is broken up so that the text cannot end a script element.
/// </summary>
public class JsEncodingWriter : TextWriter
{
	readonly Action<string> append;
	readonly bool isXhtml;
	readonly bool onlyCheckNewline;

	public JsEncodingWriter(StringBuilder builder, bool isXhtml = false, bool onlyCheckNewline = false)
		: this(s => builder.Append(s), isXhtml, onlyCheckNewline)
	{
	}

	public JsEncodingWriter(TextWriter writer, bool isXhtml = false, bool onlyCheckNewline = false)
		: this(writer.Write, isXhtml, onlyCheckNewline)
	{
	}

	JsEncodingWriter(Action<string> append, bool isXhtml, bool onlyCheckNewline)
	{
		this.append = append;
		this.isXhtml = isXhtml;
		this.onlyCheckNewline = onlyCheckNewline;
	}

	public override Encoding Encoding => Encoding.Unicode;

	public override void Write(char value) => Write(value.ToString());

	public override void Write(string? text)
	{
		if (string.IsNullOrEmpty(text))
			return;
		var sb = new StringBuilder(text!.Length + 16);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			switch (c)
			{
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\u2028': sb.Append("\\u2028"); break;
				case '\u2029': sb.Append("\\u2029"); break;
				case '\\' when !onlyCheckNewline: sb.Append("\\\\"); break;
				case '\'' when !onlyCheckNewline: sb.Append("\\'"); break;
				case '"' when !onlyCheckNewline: sb.Append("\\\""); break;
				case '/' when !onlyCheckNewline && i > 0 && text[i - 1] == '<': sb.Append("\\/"); break;
				default: sb.Append(c); break;
			}
		}
		append(sb.ToString());
	}

	public override void WriteLine(string? text)
	{
		Write(text);
		Write(isXhtml ? "\n" : Environment.NewLine);
	}

	/// <summary>Writes a value that goes inside an HTML attribute (HTML-escaped, then JavaScript-escaped).</summary>
	public void WriteAsEscapedHtmlAttributeValue(string? value)
	{
		if (value == null)
			return;
		Write(value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("'", "&#39;").Replace("<", "&lt;").Replace(">", "&gt;"));
	}
}

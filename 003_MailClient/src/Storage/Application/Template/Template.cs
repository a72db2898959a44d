using System.Drawing;
using MailClient.Attachments;
using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Template;

/// <summary>
/// A mail template: recipients, subject, HTML body with its styles, the font and colors it is written in, and its attachments.
/// </summary>
public class Template
{
	/// <summary>Which of the template's styles to apply.</summary>
	public enum TemplateStyleType
	{
		Font,
		Color,
		Background,
	}

	public Template(string name, int priority, bool isEditable, string body, string styles, string? to, string? cc, string? bcc, string subject,
		string fontFamily, int fontSize, bool fontIsBold, bool fontIsItalic)
		: this(name, priority, isEditable, body, styles, to, cc, bcc, subject, fontFamily, fontSize, fontIsBold, fontIsItalic, null, null, null, null)
	{
	}

	[JsonConstructor]
	public Template(string name, int priority, bool isEditable, string body, string styles, string? to, string? cc, string? bcc, string subject,
		string fontFamily, int fontSize, bool fontIsBold, bool fontIsItalic, Color? textColor, Color? backgroundColor, string? backgroundImage, IEnumerable<IAttachment>? allAttachments)
	{
		Name = name;
		Priority = priority;
		IsEditable = isEditable;
		Body = body;
		Styles = styles;
		To = to;
		Cc = cc;
		Bcc = bcc;
		Subject = subject;
		FontFamily = fontFamily;
		FontSize = fontSize;
		FontIsBold = fontIsBold;
		FontIsItalic = fontIsItalic;
		TextColor = textColor;
		BackgroundColor = backgroundColor;
		BackgroundImage = backgroundImage;
		AllAttachments = allAttachments?.ToList() ?? new List<IAttachment>();
	}

	public Guid UniqueId { get; set; } = Guid.NewGuid();

	public string Name { get; set; }

	/// <summary>Where the template comes in the lists (lower first).</summary>
	public int Priority { get; set; }

	public bool IsEditable { get; set; }

	public string Body { get; set; }

	public string Styles { get; set; }

	public string? To { get; set; }

	public string? Cc { get; set; }

	public string? Bcc { get; set; }

	public string Subject { get; set; }

	public string FontFamily { get; set; }

	public int FontSize { get; set; }

	public bool FontIsBold { get; set; }

	public bool FontIsItalic { get; set; }

	public Color? TextColor { get; set; }

	public Color? BackgroundColor { get; set; }

	/// <summary>The path (or cid: reference) of the background image, or null.</summary>
	public string? BackgroundImage { get; set; }

	public List<IAttachment> AllAttachments { get; set; }

	static bool IsInline(IAttachment attachment) => !string.IsNullOrEmpty(QueryCondition.GetFieldValue(attachment, "ContentId") as string);

	/// <summary>The attachments that the body shows inline (those with a content id).</summary>
	[JsonIgnore]
	public IEnumerable<IAttachment> ContentAttachments => AllAttachments.Where(IsInline);

	/// <summary>The attachments that the user attached.</summary>
	[JsonIgnore]
	public IEnumerable<IAttachment> UserAttachments => AllAttachments.Where(a => !IsInline(a));

	/// <summary>A copy of the template (with its own attachment list), under the same unique id.</summary>
	public Template Clone() => new Template(Name, Priority, IsEditable, Body, Styles, To, Cc, Bcc, Subject, FontFamily, FontSize, FontIsBold, FontIsItalic, TextColor, BackgroundColor, BackgroundImage, AllAttachments)
	{
		UniqueId = UniqueId,
	};

	public override string ToString() => Name;

	/// <summary>Shows all the template's styles (font, text color, background) in the editor.</summary>
	public void ApplyAll(MailClient.UI.Mail.IWebBrowserEx browser)
	{
		ApplyStyles(browser, TemplateStyleType.Font);
		ApplyStyles(browser, TemplateStyleType.Color);
		ApplyStyles(browser, TemplateStyleType.Background);
	}

	/// <summary>
	/// Shows one kind of the template's styles in the editor: a style element of its own (its id
	/// named after the kind) is put in place of the one set before; a style the template does not set
	/// leaves the editor's own.
	/// </summary>
	public void ApplyStyles(MailClient.UI.Mail.IWebBrowserEx browser, TemplateStyleType type)
	{
		// The style element of the kind is replaced; an empty one takes away what it set before.
		string css = GetCss(type);
		browser.InsertStyle(css.Length > 0 ? "body { " + css + " }" : string.Empty, "templateStyle" + type);
	}

	private string GetCss(TemplateStyleType type)
	{
		var css = new System.Text.StringBuilder();
		switch (type)
		{
			case TemplateStyleType.Font:
				if (!string.IsNullOrEmpty(FontFamily))
					css.Append("font-family: '").Append(FontFamily.Replace("'", "\\'")).Append("'; ");
				if (FontSize > 0)
					css.Append("font-size: ").Append(FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("pt; ");
				css.Append("font-weight: ").Append(FontIsBold ? "bold" : "normal").Append("; ");
				css.Append("font-style: ").Append(FontIsItalic ? "italic" : "normal").Append(';');
				break;
			case TemplateStyleType.Color:
				if (TextColor is Color text)
					css.Append("color: ").Append(ColorTranslator.ToHtml(Color.FromArgb(text.R, text.G, text.B))).Append(';');
				break;
			case TemplateStyleType.Background:
				if (BackgroundColor is Color background)
					css.Append("background-color: ").Append(ColorTranslator.ToHtml(Color.FromArgb(background.R, background.G, background.B))).Append("; ");
				string? image = GetBackgroundImageUrl();
				if (image != null)
					css.Append("background-image: url('").Append(image.Replace("'", "%27")).Append("');");
				break;
		}
		return css.ToString().TrimEnd();
	}

	/// <summary>
	/// The address the editor shows the background image from: a "cid:" image as data of its
	/// inline attachment, a file by its file address, anything else as it is; null for none.
	/// </summary>
	private string? GetBackgroundImageUrl()
	{
		if (string.IsNullOrWhiteSpace(BackgroundImage))
			return null;
		string image = BackgroundImage!;
		if (image.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
		{
			string cid = image.Substring("cid:".Length);
			IAttachment? attachment = ContentAttachments.FirstOrDefault(a => a.ContentId == cid);
			if (attachment == null)
				return null;
			using var stream = attachment.ContentStream;
			using var memory = new MemoryStream();
			stream.CopyTo(memory);
			return "data:" + attachment.ContentType + ";base64," + Convert.ToBase64String(memory.ToArray());
		}
		if (Uri.TryCreate(image, UriKind.Absolute, out Uri? uri))
			return uri.AbsoluteUri;
		return image;
	}
}

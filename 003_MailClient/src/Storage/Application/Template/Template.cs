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

	public override string ToString() => Name;
}

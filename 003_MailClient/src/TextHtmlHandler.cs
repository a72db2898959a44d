using System.Text;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Mail;

namespace MailClient;

/// <summary>Shows an HTML part as it is, with the mail styles put in front when processed.</summary>
public class TextHtmlHandler : IDisplayHandler
{
	private readonly MailCss.IMailCssHandler cssProvider;

	public TextHtmlHandler(MailCss.IMailCssHandler cssProvider)
	{
		this.cssProvider = cssProvider;
	}

	public IDisplayInformation GetDisplayInformation(IMimePart part, bool process)
	{
		string html = PlainTextDisplayInformation.ReadText(part);
		string? css = process ? cssProvider?.GetCssText(MailCss.CssType.InternalHtml) : null;
		if (!string.IsNullOrEmpty(css))
			html = "<style>" + css + "</style>" + html;
		return new DisplayInformation("text/html; charset=utf-8", () => new MemoryStream(Encoding.UTF8.GetBytes(html)));
	}
}

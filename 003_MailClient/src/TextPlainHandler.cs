using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Mail;

namespace MailClient;

/// <summary>Shows a plain text part as a page of its lines (with the plain text styles when processed).</summary>
public class TextPlainHandler : IDisplayHandler
{
	private readonly MailCss.IMailCssHandler cssProvider;

	public TextPlainHandler(MailCss.IMailCssHandler cssProvider)
	{
		this.cssProvider = cssProvider;
	}

	public IDisplayInformation GetDisplayInformation(IMimePart part, bool process)
		=> new PlainTextDisplayInformation(PlainTextDisplayInformation.ReadText(part), process ? cssProvider?.GetCssText(MailCss.CssType.InternalPlain) : null);
}

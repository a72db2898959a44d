namespace MailClient.UI.Mail;

public class MailCss
{
	/// <summary>What a style sheet is for: the kind of view the mail is shown in.</summary>
	public enum CssType
	{
		Default,
		Send,
		InternalPlain,
		InternalHtml,
		Info,
		Reply,
		Print,
		PrintAndReply,
	}

	/// <summary>Writes the style sheets of mail views.</summary>
	public interface IMailCssHandler
	{
		string GetCssText(CssType type);
	}

	/// <summary>The style sheets the application uses.</summary>
	public static IMailCssHandler Provider { get; set; } = new MailCssHandler();
}

namespace MailClient.UI.Mail;

/// <summary>
/// Body format of a composed message. The numeric values are stored in the settings
/// (NewMailFormat); Default is the HTML format.
/// </summary>
public enum MessageFormatType
{
	Html = 0,
	HTML = Html,
	Default = Html,
	PlainText = 1,
	Plain = PlainText,
	Text = PlainText,
	RichText = 2,
	Rich = RichText,
}

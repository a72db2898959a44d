namespace MailClient.UI.Forms;

public enum LocalizedXmlValidationError
{
	Col,
	Row,
	TranslatedMessage,
}

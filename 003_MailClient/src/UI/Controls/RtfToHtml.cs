namespace MailClient.UI.Controls;

public enum RtfToHtml
{
	ImageFormatType,
}

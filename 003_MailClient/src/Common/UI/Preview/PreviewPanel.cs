namespace MailClient.Common.UI.Preview;

public enum PreviewPanel
{
	IsSupported,
}

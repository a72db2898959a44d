namespace MailClient.UI.Forms;

public enum ExportSet
{
	DontExport,
	Export,
	Yes,
}

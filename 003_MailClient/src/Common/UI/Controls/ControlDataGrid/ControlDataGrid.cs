namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class ControlDataGrid : System.Windows.Forms.UserControl
{
	public enum ExportFormat
	{
		CSV,
		HTML,
	}
}

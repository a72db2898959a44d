using System.Windows.Forms;

namespace MailClient.DbBackup;

/// <summary>
/// Base of the backup tool's windows: scales its layout with the screen's DPI.
/// </summary>
public class DPIScalableForm : Form
{
	public DPIScalableForm()
	{
		AutoScaleMode = AutoScaleMode.Dpi;
	}
}

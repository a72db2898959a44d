using System.Windows.Forms;
using MailClient.UI.Controls.ControlWidgetManager;

namespace MailClient.Widget;

/// <summary>The main window's widget view: the widget manager filling the whole view.</summary>
public class ControlMainViewWidget : UserControl
{
	public ControlMainViewWidget()
	{
		WidgetsControl = new ControlWidgetManager { Dock = DockStyle.Fill };
		Controls.Add(WidgetsControl);
	}

	public ControlWidgetManager WidgetsControl { get; }
}

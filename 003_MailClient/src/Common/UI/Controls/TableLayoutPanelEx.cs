using System.ComponentModel;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Table layout panel that can be left out of the UI Automation content and control views.
/// </summary>
public class TableLayoutPanelEx : System.Windows.Forms.TableLayoutPanel
{
	[DefaultValue(false)]
	public bool ShowInAutomationContentView { get; set; }

	[DefaultValue(false)]
	public bool ShowInAutomationControlView { get; set; }
}

using System.ComponentModel;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Panel that can be left out of the UI Automation content and control views (a pure layout
/// container that assistive technology should skip).
/// </summary>
public class AutomationViewPanel : System.Windows.Forms.Panel
{
	[DefaultValue(true)]
	public bool ShowInAutomationContentView { get; set; } = true;

	[DefaultValue(true)]
	public bool ShowInAutomationControlView { get; set; } = true;
}

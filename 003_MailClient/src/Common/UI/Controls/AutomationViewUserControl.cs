using System.ComponentModel;
using System.Windows.Automation.Provider;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// User control that takes part in UI Automation: it can be left out of the content and control
/// views, and a derived control can supply its own automation provider.
/// </summary>
public class AutomationViewUserControl : System.Windows.Forms.UserControl
{
	[DefaultValue(true)]
	public bool ShowInAutomationContentView { get; set; } = true;

	[DefaultValue(true)]
	public bool ShowInAutomationControlView { get; set; } = true;

	/// <summary>
	/// The automation provider for this control; null leaves the control to the default
	/// provider of the platform.
	/// </summary>
	protected virtual IRawElementProviderSimple GetUIAutomationProvider()
	{
		return null;
	}

	/// <summary>
	/// The value (in pixels at 96 DPI) scaled to the DPI of the control.
	/// </summary>
	public int Scale(int value) => ScaleUtils.Scale(this, value);
}

using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// One page of a <see cref="ControlPanelSwitcher"/>. Derived pages can place their content
/// themselves (DoContentPanelLayout) before the usual docking and anchoring is done.
/// </summary>
public class SwitchPanel : AutomationViewPanel
{
	private LayoutEventArgs? pendingLayout;

	/// <summary>
	/// The area that the content is laid out in: the page itself.
	/// </summary>
	protected Control contentPanel => this;

	protected override void OnLayout(LayoutEventArgs levent)
	{
		pendingLayout = levent;
		try
		{
			DoContentPanelLayout();
		}
		finally
		{
			pendingLayout = null;
		}
	}

	/// <summary>
	/// Lays out the content: docking and anchoring of the children (and the Layout event).
	/// </summary>
	protected virtual void DoContentPanelLayout() => base.OnLayout(pendingLayout ?? new LayoutEventArgs(this, null));
}

using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// Container of <see cref="SwitchPanel"/>s of which one is shown at a time, filling the
/// switcher's display area.
/// </summary>
public class ControlPanelSwitcher : Panel
{
	private SwitchPanel currentPanel;

	/// <summary>
	/// The panels of the switcher, in order.
	/// </summary>
	[Browsable(false)]
	public IList<SwitchPanel> Panels => Controls.OfType<SwitchPanel>().Reverse().ToList();

	[Browsable(false)]
	public SwitchPanel CurrentPanel => currentPanel;

	/// <summary>
	/// Raised before a panel is shown; the handler may cancel.
	/// </summary>
	public event EventHandler<PanelActivatingEventArgs> BeforePanelActivated;

	/// <summary>
	/// Raised after a panel is shown.
	/// </summary>
	public event EventHandler<PanelEventArgs> AfterPanelActivated;

	/// <summary>
	/// Shows the panel and hides the others.
	/// </summary>
	public void ActivatePanel(SwitchPanel panel)
	{
		if (panel == null || panel == currentPanel)
			return;
		if (panel.Parent != this)
			Controls.Add(panel);
		PanelActivatingEventArgs args = new PanelActivatingEventArgs(panel);
		OnBeforePanelActivated(args);
		if (args.Cancel)
			return;

		SuspendLayout();
		currentPanel = panel;
		panel.Dock = DockStyle.Fill;
		panel.Visible = true;
		panel.BringToFront();
		foreach (SwitchPanel other in Controls.OfType<SwitchPanel>())
		{
			if (other != panel)
				other.Visible = false;
		}
		ResumeLayout(true);
		OnAfterPanelActivated(new PanelEventArgs(panel));
	}

	/// <summary>
	/// Takes the panel out of the switcher; the first remaining panel is shown if it was current.
	/// </summary>
	public void RemovePanel(SwitchPanel panel)
	{
		if (panel == null || panel.Parent != this)
			return;
		Controls.Remove(panel);
		if (panel == currentPanel)
		{
			currentPanel = null;
			SwitchPanel first = Panels.FirstOrDefault();
			if (first != null)
				ActivatePanel(first);
		}
		OnPanelsChanged();
	}

	protected virtual void OnBeforePanelActivated(PanelActivatingEventArgs e)
	{
		BeforePanelActivated?.Invoke(this, e);
	}

	protected virtual void OnAfterPanelActivated(PanelEventArgs e)
	{
		AfterPanelActivated?.Invoke(this, e);
	}

	/// <summary>
	/// Called when panels are added or removed.
	/// </summary>
	protected virtual void OnPanelsChanged()
	{
	}

	protected override void OnControlAdded(ControlEventArgs e)
	{
		base.OnControlAdded(e);
		if (e.Control is SwitchPanel panel)
		{
			panel.Dock = DockStyle.Fill;
			// The first panel added is the one shown until another is activated.
			if (currentPanel == null)
				currentPanel = panel;
			else
				panel.Visible = false;
			OnPanelsChanged();
		}
	}

	protected override void OnControlRemoved(ControlEventArgs e)
	{
		base.OnControlRemoved(e);
		if (e.Control is SwitchPanel)
			OnPanelsChanged();
	}
}

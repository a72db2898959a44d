using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Controls.ControlPanelSwitcher;

/// <summary>
/// Panel switcher whose tabs are the buttons of a tool strip: a button whose Tag is a panel's
/// Name activates that panel, and the button of the current panel is checked.
/// </summary>
public class ControlPanelToolStripTabSwitcher : ControlPanelSwitcher
{
	private ControlToolStrip.ControlToolStrip boundToolStrip;
	private Color tabPageBackColor = SystemColors.Window;
	private Color tabPageForeColor = SystemColors.WindowText;

	[DefaultValue(null)]
	public ControlToolStrip.ControlToolStrip BoundToolStrip
	{
		get => boundToolStrip;
		set
		{
			if (boundToolStrip != null)
				boundToolStrip.ItemClicked -= BoundToolStrip_ItemClicked;
			boundToolStrip = value;
			if (boundToolStrip != null)
				boundToolStrip.ItemClicked += BoundToolStrip_ItemClicked;
			UpdateButtons();
		}
	}

	/// <summary>
	/// The size of the tab buttons; a zero size leaves the buttons their own size.
	/// </summary>
	public Size TabSize { get; set; } = Size.Empty;

	[DefaultValue(BorderStyle.None)]
	public new BorderStyle BorderStyle { get; set; } = BorderStyle.None;

	/// <summary>
	/// The background of the panels.
	/// </summary>
	public Color TabPageBackColor
	{
		get => tabPageBackColor;
		set
		{
			tabPageBackColor = value;
			foreach (SwitchPanel panel in Panels)
				panel.BackColor = value;
		}
	}

	/// <summary>
	/// The text color of the panels.
	/// </summary>
	public Color TabPageForeColor
	{
		get => tabPageForeColor;
		set
		{
			tabPageForeColor = value;
			foreach (SwitchPanel panel in Panels)
				panel.ForeColor = value;
		}
	}

	private IEnumerable<ControlToolStripButton> TabButtons =>
		boundToolStrip?.Items.OfType<ControlToolStripButton>().Where(b => b.Tag is string) ?? Enumerable.Empty<ControlToolStripButton>();

	private void BoundToolStrip_ItemClicked(object sender, EventArgs e)
	{
		if (sender is ControlToolStripButton button && button.Tag is string name)
		{
			SwitchPanel panel = Panels.FirstOrDefault(p => p.Name == name);
			if (panel != null)
				ActivatePanel(panel);
		}
	}

	protected override void OnAfterPanelActivated(PanelEventArgs e)
	{
		base.OnAfterPanelActivated(e);
		UpdateButtons();
	}

	protected override void OnPanelsChanged()
	{
		base.OnPanelsChanged();
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		HashSet<string> names = new HashSet<string>(Panels.Select(p => p.Name));
		foreach (ControlToolStripButton button in TabButtons)
		{
			string name = (string)button.Tag;
			// The button of a removed panel leaves the strip with it.
			if (names.Count > 0 && !names.Contains(name))
				button.Visibility = ToolStripItemVisibility.Collapsed;
			else if (button.Visibility == ToolStripItemVisibility.Collapsed)
				button.Visibility = ToolStripItemVisibility.Visible;
			button.Checked = CurrentPanel != null && CurrentPanel.Name == name;
		}
	}
}

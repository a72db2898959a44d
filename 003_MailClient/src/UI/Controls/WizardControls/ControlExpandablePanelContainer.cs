using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.WizardControls;

/// <summary>
/// Stacks expandable panels from the top with a spacing between them; only one of them is
/// expanded at a time (expanding one collapses the others).
/// </summary>
public class ControlExpandablePanelContainer : Panel
{
	private int panelSpacing = 8;

	public ControlExpandablePanelContainer()
	{
		AutoScroll = true;
		var panels = new System.Collections.ObjectModel.ObservableCollection<ControlExpandablePanel>();
		panels.CollectionChanged += (s, e) =>
		{
			if (e.OldItems != null)
			{
				foreach (ControlExpandablePanel panel in e.OldItems)
					panel.ExpandedChanged -= Panel_ExpandedChanged;
			}
			if (e.NewItems != null)
			{
				foreach (ControlExpandablePanel panel in e.NewItems)
					panel.ExpandedChanged += Panel_ExpandedChanged;
			}
			PerformLayout();
		};
		ExpandablePanels = panels;
	}

	/// <summary>
	/// The panels, from the top.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IList<ControlExpandablePanel> ExpandablePanels { get; }

	/// <summary>
	/// The space between two panels (unscaled).
	/// </summary>
	[DefaultValue(8)]
	public int PanelSpacing
	{
		get => panelSpacing;
		set
		{
			panelSpacing = value;
			PerformLayout();
		}
	}

	private void Panel_ExpandedChanged(object? sender, EventArgs e)
	{
		if (sender is ControlExpandablePanel expandedPanel && expandedPanel.Expanded)
		{
			foreach (ControlExpandablePanel panel in ExpandablePanels)
			{
				if (panel != expandedPanel)
					panel.Expanded = false;
			}
		}
		PerformLayout();
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		int spacing = DeviceDpi * panelSpacing / 96;
		int width = ClientSize.Width - Padding.Horizontal;
		int top = Padding.Top + AutoScrollPosition.Y;
		foreach (ControlExpandablePanel panel in ExpandablePanels)
		{
			if (!panel.Visible || panel.Parent != this)
				continue;
			int height = panel.GetPreferredSize(new System.Drawing.Size(width, 0)).Height;
			panel.SetBounds(Padding.Left, top, width, height);
			top += height + spacing;
		}
	}
}

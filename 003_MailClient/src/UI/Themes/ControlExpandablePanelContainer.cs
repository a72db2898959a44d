using System.Windows.Forms;

namespace MailClient.UI.Themes;

/// <summary>
/// Stacks its visible child panels from top to bottom at full width, with
/// <see cref="PanelSpacing"/> pixels between them.
/// </summary>
public class ControlExpandablePanelContainer : Panel
{
	private int panelSpacing;

	public ControlExpandablePanelContainer()
	{
		AutoScroll = true;
	}

	/// <summary>Space between two panels.</summary>
	public int PanelSpacing
	{
		get => panelSpacing;
		set
		{
			panelSpacing = value;
			PerformLayout();
		}
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		int y = Padding.Top + AutoScrollPosition.Y;
		int width = ClientSize.Width - Padding.Horizontal;
		// The same order as docking: the last control of the collection comes first.
		for (int i = Controls.Count - 1; i >= 0; i--)
		{
			var child = Controls[i];
			if (!child.Visible)
				continue;
			child.SetBounds(Padding.Left, y, width, child.Height);
			y += child.Height + panelSpacing;
		}
	}
}

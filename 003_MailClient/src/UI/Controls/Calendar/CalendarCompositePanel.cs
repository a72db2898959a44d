using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// The calendar part of a sidebar: the month date selector on top and, below it, the control
/// added to the panel (the tree of calendar folders), which fills the rest.
/// </summary>
public class CalendarCompositePanel : Panel
{
	public CalendarCompositePanel()
	{
		DateSelector = new ControlDateSelector { Dock = DockStyle.Top };
		Controls.Add(DateSelector);
	}

	/// <summary>The month date selector; its folder gives the days that have events.</summary>
	public ControlDateSelector DateSelector { get; }

	protected override void OnControlAdded(ControlEventArgs e)
	{
		base.OnControlAdded(e);
		if (e.Control != DateSelector)
		{
			e.Control.Dock = DockStyle.Fill;
			// The filling control goes to the front of the z-order, so it is docked last and the
			// selector keeps the top.
			e.Control.BringToFront();
		}
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		DateSelector.Height = DateSelector.GetPreferredSize(new System.Drawing.Size(ClientSize.Width, 0)).Height;
		base.OnLayout(levent);
	}
}

using System.Windows.Forms;

namespace MailClient.UI.Controls.WizardControls;

/// <summary>
/// The expandable box of the account wizard that finds the settings of an account by itself: it
/// starts and stops the discovery and offers the manual configuration instead.
/// </summary>
public class ControlExpandablePanelAutodiscover : ControlExpandablePanel
{
	private readonly FlowLayoutPanel panelButtons;
	private readonly Button buttonStart;
	private readonly Button buttonStop;
	private readonly LinkLabel linkManual;

	public ControlExpandablePanelAutodiscover()
	{
		buttonStart = new Button { Name = nameof(buttonStart), Text = "Find settings", AutoSize = true };
		buttonStop = new Button { Name = nameof(buttonStop), Text = "Stop", AutoSize = true, Enabled = false };
		linkManual = new LinkLabel { Name = nameof(linkManual), Text = "Manual configuration", AutoSize = true, Margin = new Padding(8, 8, 3, 3) };
		buttonStart.Click += (s, e) =>
		{
			buttonStart.Enabled = false;
			buttonStop.Enabled = true;
			StartAutodiscover?.Invoke(this, EventArgs.Empty);
		};
		buttonStop.Click += (s, e) =>
		{
			buttonStart.Enabled = true;
			buttonStop.Enabled = false;
			StopAutodiscover?.Invoke(this, EventArgs.Empty);
		};
		linkManual.LinkClicked += (s, e) => ManualConfiguration?.Invoke(this, EventArgs.Empty);
		panelButtons = new FlowLayoutPanel { Name = nameof(panelButtons), Dock = DockStyle.Fill, WrapContents = true };
		panelButtons.Controls.AddRange(new Control[] { buttonStart, buttonStop, linkManual });
		Controls.Add(panelButtons);
	}

	/// <summary>
	/// The user started the discovery of the settings.
	/// </summary>
	public event EventHandler? StartAutodiscover;

	/// <summary>
	/// The user stopped the discovery.
	/// </summary>
	public event EventHandler? StopAutodiscover;

	/// <summary>
	/// The user chose to enter the settings himself.
	/// </summary>
	public event EventHandler? ManualConfiguration;

	public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
	{
		System.Drawing.Size size = base.GetPreferredSize(proposedSize);
		if (Expanded)
			size.Height = Math.Max(size.Height, Padding.Top + Padding.Bottom + buttonStart.PreferredSize.Height + buttonStart.Margin.Vertical + 4);
		return size;
	}
}

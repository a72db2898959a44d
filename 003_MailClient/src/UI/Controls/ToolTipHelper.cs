using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// Shows a tool tip over a control after the mouse rested for the initial delay; moving on within
/// the shown text's area keeps it, Hide removes it and starts over.
/// </summary>
public class ToolTipHelper : IDisposable
{
	/// <summary>
	/// Where the helper is: waiting for a first Show, counting the delay, or showing.
	/// </summary>
	public enum TimerState
	{
		Initial,
		Waiting,
		Shown,
	}

	private readonly ToolTip toolTip;
	private readonly Control owner;
	private readonly System.Windows.Forms.Timer timer;
	private string text = string.Empty;
	private int x;
	private int y;

	public ToolTipHelper(ToolTip toolTip, Control owner)
	{
		this.toolTip = toolTip;
		this.owner = owner;
		timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, toolTip.InitialDelay) };
		timer.Tick += Timer_Tick;
	}

	public TimerState State { get; private set; } = TimerState.Initial;

	/// <summary>
	/// Shows the text at the point of the owner after the delay (at once when a tip is shown).
	/// </summary>
	public void Show(string text, int x, int y)
	{
		this.text = text;
		this.x = x;
		this.y = y;
		if (State == TimerState.Shown)
		{
			toolTip.Show(text, owner, x, y, toolTip.AutoPopDelay);
			return;
		}
		if (State == TimerState.Initial)
		{
			State = TimerState.Waiting;
			timer.Start();
		}
	}

	public void Hide()
	{
		timer.Stop();
		if (State == TimerState.Shown && !owner.IsDisposed)
			toolTip.Hide(owner);
		State = TimerState.Initial;
	}

	private void Timer_Tick(object? sender, EventArgs e)
	{
		timer.Stop();
		if (State != TimerState.Waiting || owner.IsDisposed)
			return;
		State = TimerState.Shown;
		toolTip.Show(text, owner, x, y, toolTip.AutoPopDelay);
	}

	public void Dispose()
	{
		timer.Dispose();
	}
}

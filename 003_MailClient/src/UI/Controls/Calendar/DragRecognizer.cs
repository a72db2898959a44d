using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// Tells a control when the mouse is dragged over it: once a button is held and the mouse has
/// moved beyond the system's drag distance, every further move is passed to the callback until
/// the button is released.
/// </summary>
public class DragRecognizer
{
	private readonly Control control;
	private readonly MouseEventHandler callback;
	private Point downLocation;
	private MouseButtons downButton = MouseButtons.None;
	private bool dragging;

	public DragRecognizer(Control control, MouseEventHandler callback)
	{
		this.control = control;
		this.callback = callback;
		control.MouseDown += Control_MouseDown;
		control.MouseMove += Control_MouseMove;
		control.MouseUp += Control_MouseUp;
		control.MouseCaptureChanged += Control_MouseCaptureChanged;
	}

	/// <summary>
	/// Whether the mouse is being dragged.
	/// </summary>
	public bool IsDragging => dragging;

	private void Control_MouseDown(object? sender, MouseEventArgs e)
	{
		downLocation = e.Location;
		downButton = e.Button;
		dragging = false;
	}

	private void Control_MouseMove(object? sender, MouseEventArgs e)
	{
		if (downButton == MouseButtons.None || (e.Button & downButton) == 0)
			return;
		if (!dragging)
		{
			Size dragSize = SystemInformation.DragSize;
			var dragArea = new Rectangle(downLocation.X - dragSize.Width / 2, downLocation.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
			if (dragArea.Contains(e.Location))
				return;
			dragging = true;
		}
		callback(control, e);
	}

	private void Control_MouseUp(object? sender, MouseEventArgs e) => Reset();

	private void Control_MouseCaptureChanged(object? sender, EventArgs e)
	{
		if (!control.Capture)
			Reset();
	}

	private void Reset()
	{
		downButton = MouseButtons.None;
		dragging = false;
	}
}

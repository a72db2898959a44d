/*
 * Shows the open tasks of the global task folder that are due in the day range selected in an
 * associated calendar, drawn by hand as a header and one row per task. AssociateCalendar hooks the
 * calendar's selection event and, only once, the folder's view-version event; both lead to
 * ReloadTasks, which rebuilds the list and repaints. Painting and hit-testing share HeaderHeight
 * and RowHeight, so the row under a double-click is the task painted there. Collapsing keeps only
 * the header and remembers the height to restore later.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Task;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// The task list under the calendar: a header with the dates selected in the associated calendar
/// and, below it, the open tasks due in those dates (the overdue ones first). Minimized, only the
/// header is shown; clicking the header toggles it. Not read only, double-clicking a task marks it
/// completed.
/// </summary>
public class ControlCalendarTasks : UserControl
{
	/// <summary>
	/// Null until AssociateCalendar is called; without it the range falls back to today alone.
	/// </summary>
	private controlCalendar? calendar;
	/// <summary>
	/// Looked up and subscribed on the first AssociateCalendar call that finds an account manager;
	/// while it stays null the list stays empty.
	/// </summary>
	private Folder? taskFolder;
	/// <summary>
	/// Tasks in painted order: the row at index i below the header shows tasks[i], which the
	/// double-click handler relies on.
	/// </summary>
	private readonly List<TaskItem> tasks = new List<TaskItem>();
	private bool isMinimized = true;
	/// <summary>
	/// Height before the last collapse; it is zero until the first collapse, so a first expand
	/// leaves the height unchanged.
	/// </summary>
	private int expandedHeight;

	public ControlCalendarTasks()
	{
		// The control paints itself double-buffered and repaints on every resize, because the rows
		// depend on the width.
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
	}

	/// <summary>
	/// True when only the header is shown.
	/// </summary>
	[DefaultValue(true)]
	public bool IsMinimized
	{
		get => isMinimized;
		set
		{
			if (isMinimized == value)
				return;
			isMinimized = value;
			if (value)
			{
				// Saved before shrinking so that expanding can restore it.
				expandedHeight = Height;
				Height = HeaderHeight;
			}
			else if (expandedHeight > HeaderHeight)
			{
				Height = expandedHeight;
			}
			Invalidate();
			// Raised after the height has changed and a repaint is queued, so listeners already
			// see the new size.
			IsMinimizedChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// True when the tasks cannot be changed from the list.
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	public event EventHandler? IsMinimizedChanged;

	/// <summary>
	/// Font height plus 8 pixels at 96 DPI, scaled to the control's DPI: at 144 DPI a 15-pixel font
	/// gives 15 + 12 = 27.
	/// </summary>
	private int HeaderHeight => Font.Height + (int)Math.Round(8 * DeviceDpi / 96f);

	/// <summary>
	/// Font height plus 6 scaled pixels; the painting loop and the double-click index both depend
	/// on this value.
	/// </summary>
	private int RowHeight => Font.Height + (int)Math.Round(6 * DeviceDpi / 96f);

	/// <summary>
	/// Links the list to a calendar: the list shows the tasks due in the dates selected there and
	/// follows the selection.
	/// </summary>
	public void AssociateCalendar(controlCalendar calendar)
	{
		// Unhooks the previous calendar so that only one calendar drives the list.
		if (this.calendar != null)
			this.calendar.SelectedDateChanged -= Calendar_SelectedDateChanged;
		this.calendar = calendar;
		if (calendar != null)
			calendar.SelectedDateChanged += Calendar_SelectedDateChanged;
		// The folder is subscribed only once across repeated calls, so reloads are not doubled.
		if (taskFolder == null && Program.AccountManager != null)
		{
			taskFolder = Program.AccountManager.GlobalFolders[ItemType.Task];
			taskFolder.ViewVersionIdChanged += TaskFolder_ViewVersionIdChanged;
		}
		ReloadTasks();
	}

	private void Calendar_SelectedDateChanged(object? sender, EventArgs e) => ReloadTasks();

	private void TaskFolder_ViewVersionIdChanged(object? sender, EventArgs e)
	{
		// Ignores changes that arrive after the control is disposed.
		if (IsDisposed)
			return;
		// The folder event may arrive on another thread, so the reload is posted to the UI thread
		// because it touches the list and invalidates.
		if (InvokeRequired)
			BeginInvoke(new Action(ReloadTasks));
		else
			ReloadTasks();
	}

	private (DateTime Start, DateTime End) SelectedRange
	{
		// Returns a half-open range from the start of the first selected day to the start of the
		// day after the last one: selecting the 10th through the 12th gives the 10th 00:00 up to
		// the 13th 00:00.
		get
		{
			if (calendar == null)
				return (DateTime.Today, DateTime.Today.AddDays(1));
			DateTime start = calendar.SelectedDateStart.Date;
			DateTime end = calendar.SelectedDateEnd.Date.AddDays(1);
			// When the end is not after the start, the range shrinks to the start day alone.
			return (start, end > start ? end : start.AddDays(1));
		}
	}

	private void ReloadTasks()
	{
		tasks.Clear();
		if (taskFolder != null)
		{
			(DateTime start, DateTime end) = SelectedRange;
			// Keeps unfinished tasks due before the range end. Tasks due before the start stay
			// only while the range starts today or earlier, so overdue tasks show for current
			// ranges but not for future ones. Sorting by due date puts the overdue tasks first.
			tasks.AddRange(taskFolder.GetViewItems<TaskItem>()
				.Where(t => !t.IsCompleted && t.Due < end && (t.Due >= start || start <= DateTime.Today))
				.OrderBy(t => t.Due));
		}
		Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		Graphics graphics = e.Graphics;
		graphics.Clear(BackColor);
		var header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
		using (var headerBrush = new SolidBrush(ControlPaint.Dark(BackColor, 0.05f)))
			graphics.FillRectangle(headerBrush, header);
		(DateTime start, DateTime end) = SelectedRange;
		// A single day shows the long date. Several days show the first and last day, where the
		// last is end minus one day because end is exclusive.
		string caption = end.AddDays(-1) == start ? start.ToLongDateString() : start.ToShortDateString() + " - " + end.AddDays(-1).ToShortDateString();
		// A right-pointing triangle marks the collapsed state and a down-pointing one the expanded
		// state; the count includes every loaded task, even tasks not drawn.
		caption = (isMinimized ? "\u25B8 " : "\u25BE ") + caption + " (" + tasks.Count + ")";
		const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
		using (var bold = new Font(Font, FontStyle.Bold))
			TextRenderer.DrawText(graphics, caption, bold, Rectangle.Inflate(header, -4, 0), ForeColor, flags);
		if (isMinimized)
			return;

		using var linePen = new Pen(ControlPaint.Dark(BackColor, 0.1f));
		var row = new Rectangle(0, header.Bottom, ClientSize.Width, RowHeight);
		foreach (TaskItem task in tasks)
		{
			// Rows below the bottom edge are not drawn and there is no scrolling, so those tasks
			// appear only in the header count.
			if (row.Top >= ClientSize.Height)
				break;
			// Compared with the current time, so a task due earlier today is drawn in red.
			bool overdue = task.Due < DateTime.Now;
			var box = new Rectangle(row.Left + 4, row.Top + (row.Height - 12) / 2, 12, 12);
			// The box is greyed when read only and is never drawn checked, because completed tasks
			// are filtered out.
			ControlPaint.DrawCheckBox(graphics, box, ReadOnly ? ButtonState.Inactive : ButtonState.Normal);
			var text = new Rectangle(box.Right + 6, row.Top, row.Width - box.Right - 10, row.Height);
			// A due time of midnight shows the date only; other due times use the short
			// date-and-time format.
			string due = task.Due.TimeOfDay == TimeSpan.Zero ? task.Due.ToShortDateString() : task.Due.ToString("g");
			TextRenderer.DrawText(graphics, task.Summary + "  \u2013  " + due, Font, text, overdue ? Color.Firebrick : ForeColor, flags);
			graphics.DrawLine(linePen, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
			row.Offset(0, RowHeight);
		}
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		// Only left clicks on the header strip toggle the state.
		if (e.Button == MouseButtons.Left && e.Y < HeaderHeight)
			IsMinimized = !IsMinimized;
	}

	protected override void OnMouseDoubleClick(MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		// Nothing changes when the list is read only or collapsed, or when the header is hit.
		if (ReadOnly || isMinimized || e.Button != MouseButtons.Left || e.Y < HeaderHeight)
			return;
		// Row index counted from the header bottom: with a 27-pixel header and 24-pixel rows, Y =
		// 80 gives (80 - 27) / 24 = 2, the third task.
		int index = (e.Y - HeaderHeight) / RowHeight;
		// Clicks below the last task fall outside the list and do nothing.
		if (index >= 0 && index < tasks.Count)
		{
			TaskItem task = tasks[index];
			task.IsCompleted = true;
			// Reloads so the completed task drops out of the filter and the rows below it move up.
			ReloadTasks();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Unhooks both event sources so they stop calling into the disposed control.
			if (calendar != null)
				calendar.SelectedDateChanged -= Calendar_SelectedDateChanged;
			if (taskFolder != null)
				taskFolder.ViewVersionIdChanged -= TaskFolder_ViewVersionIdChanged;
		}
		base.Dispose(disposing);
	}
}

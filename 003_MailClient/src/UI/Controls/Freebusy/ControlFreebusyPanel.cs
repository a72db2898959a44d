using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.Freebusy;

/// <summary>
/// The scheduling grid of FormFreeBusy: one row for the organizer and one for each attendee, one
/// column for each time slot (an hour, or a day for an all-day event) of the week that holds the
/// suggested time. The slots of the suggested time are highlighted; selecting slots and saving the
/// changes moves the suggested time to them.
/// </summary>
public class ControlFreebusyPanel : ControlFreebusy
{
	private const int DaysShown = 7;

	private readonly DataGridView dataGrid;
	private readonly List<Attendee> attendees = new List<Attendee>();
	private Attendee? organizer;
	private TimeInterval suggestedTime = new TimeInterval(DateTime.Today.AddHours(8), DateTime.Today.AddHours(9));
	private bool isAllDayEvent;
	private bool showOnlyWorkingDays;
	private bool showOnlyWorkingHours = true;
	private DaysOfWeek workingDays = DaysOfWeek.Monday | DaysOfWeek.Tuesday | DaysOfWeek.Wednesday | DaysOfWeek.Thursday | DaysOfWeek.Friday;
	private TimeSpan workingHoursStart = new TimeSpan(8, 0, 0);
	private TimeSpan workingHoursEnd = new TimeSpan(18, 0, 0);
	private bool attendeeMode;

	public ControlFreebusyPanel()
	{
		dataGrid = new DataGridView
		{
			Dock = DockStyle.Fill,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			AllowUserToResizeRows = false,
			ReadOnly = true,
			RowHeadersVisible = false,
			SelectionMode = DataGridViewSelectionMode.CellSelect,
			BackgroundColor = SystemColors.Window,
			BorderStyle = BorderStyle.None,
		};
		dataGrid.CellFormatting += dataGrid_CellFormatting;
		Controls.Add(dataGrid);
		RebuildGrid();
	}

	/// <summary>The grid itself, for its colors.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public DataGridView DataGrid => dataGrid;

	/// <summary>The recurrence of the event being scheduled; null for a single event.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public RecurrenceRule? RecurrenceRule { get; set; }

	/// <summary>The calendar folder the event goes to.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? SelectedFolder { get; set; }

	/// <summary>The user is an attendee, not the organizer: the attendee list is only shown.</summary>
	[DefaultValue(false)]
	public bool AttendeeMode
	{
		get => attendeeMode;
		set => attendeeMode = value;
	}

	/// <summary>Slots are whole days instead of hours.</summary>
	[DefaultValue(false)]
	public bool IsAllDayEvent
	{
		get => isAllDayEvent;
		set
		{
			isAllDayEvent = value;
			RebuildGrid();
		}
	}

	[DefaultValue(false)]
	public bool ShowOnlyWorkingDays
	{
		get => showOnlyWorkingDays;
		set
		{
			showOnlyWorkingDays = value;
			RebuildGrid();
		}
	}

	[DefaultValue(true)]
	public bool ShowOnlyWorkingHours
	{
		get => showOnlyWorkingHours;
		set
		{
			showOnlyWorkingHours = value;
			RebuildGrid();
		}
	}

	public DaysOfWeek WorkingDays
	{
		get => workingDays;
		set
		{
			workingDays = value;
			RebuildGrid();
		}
	}

	public TimeSpan WorkingHoursStart
	{
		get => workingHoursStart;
		set
		{
			workingHoursStart = value;
			RebuildGrid();
		}
	}

	public TimeSpan WorkingHoursEnd
	{
		get => workingHoursEnd;
		set
		{
			workingHoursEnd = value;
			RebuildGrid();
		}
	}

	/// <summary>The time the event is proposed for.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TimeInterval SuggestedTime
	{
		get => suggestedTime;
		set
		{
			suggestedTime = value;
			RebuildGrid();
		}
	}

	/// <summary>The role the user has in the event.</summary>
	[Browsable(false)]
	public ScheduleUserRole UserRole { get; private set; }

	/// <summary>How the event shows the organizer's time (busy, free...).</summary>
	[Browsable(false)]
	public ScheduleTransparency Transparency { get; private set; }

	/// <summary>The account that schedules the event, if any.</summary>
	[Browsable(false)]
	public ISchedulingAccount? SchedulingAccount { get; private set; }

	/// <summary>The UID of the event; null for a new one.</summary>
	[Browsable(false)]
	public string? ComponentUid { get; private set; }

	/// <summary>Fills the rows with the organizer and the attendees of the event.</summary>
	public void LoadData(IEnumerable<Attendee>? eventAttendees, Attendee? eventOrganizer, ScheduleUserRole userRole, ScheduleTransparency transparency, ISchedulingAccount? account, string? componentUid)
	{
		attendees.Clear();
		if (eventAttendees != null)
			attendees.AddRange(eventAttendees);
		organizer = eventOrganizer;
		UserRole = userRole;
		Transparency = transparency;
		SchedulingAccount = account;
		ComponentUid = componentUid;
		RebuildGrid();
	}

	public Attendee? GetOrganizer() => organizer;

	/// <summary>Everyone in the grid, the organizer first.</summary>
	public List<Attendee> GetAttendees()
	{
		var result = new List<Attendee>();
		if (organizer != null)
			result.Add(organizer);
		result.AddRange(attendees);
		return result;
	}

	/// <summary>Moves the suggested time to the selected slots, if any are selected.</summary>
	public void SaveChanges()
	{
		dataGrid.EndEdit();

		DateTime? start = null;
		DateTime? end = null;
		foreach (DataGridViewCell cell in dataGrid.SelectedCells)
		{
			if (dataGrid.Columns[cell.ColumnIndex].Tag is TimeInterval slot)
			{
				if (start == null || slot.Start < start)
					start = slot.Start;
				if (end == null || slot.End > end)
					end = slot.End;
			}
		}

		if (start != null && end != null)
			suggestedTime = new TimeInterval(start.Value, end.Value);
	}

	private void RebuildGrid()
	{
		if (dataGrid == null)
			return;

		dataGrid.SuspendLayout();
		dataGrid.Rows.Clear();
		dataGrid.Columns.Clear();

		var nameColumn = new DataGridViewTextBoxColumn { HeaderText = string.Empty, Frozen = true, Width = 180, SortMode = DataGridViewColumnSortMode.NotSortable };
		dataGrid.Columns.Add(nameColumn);

		DateTime firstDay = suggestedTime.Start.Date;
		for (int day = 0; day < DaysShown; day++)
		{
			DateTime date = firstDay.AddDays(day);
			if (showOnlyWorkingDays && !IsWorkingDay(date.DayOfWeek))
				continue;

			if (isAllDayEvent)
			{
				AddSlotColumn(new TimeInterval(date, date.AddDays(1)), date.ToShortDateString());
				continue;
			}

			TimeSpan from = showOnlyWorkingHours ? workingHoursStart : TimeSpan.Zero;
			TimeSpan to = showOnlyWorkingHours ? workingHoursEnd : TimeSpan.FromDays(1);
			for (TimeSpan hour = from; hour < to; hour += TimeSpan.FromHours(1))
			{
				TimeSpan next = hour + TimeSpan.FromHours(1) < to ? hour + TimeSpan.FromHours(1) : to;
				AddSlotColumn(new TimeInterval(date + hour, date + next), date.ToShortDateString() + " " + (date + hour).ToShortTimeString());
			}
		}

		foreach (Attendee attendee in GetAttendees())
		{
			int rowIndex = dataGrid.Rows.Add();
			DataGridViewRow row = dataGrid.Rows[rowIndex];
			row.Cells[0].Value = string.IsNullOrEmpty(attendee.DisplayName) ? attendee.AttendeeAddress.ToString() : attendee.DisplayName;
			row.Tag = attendee;
		}

		dataGrid.ResumeLayout();
	}

	private void AddSlotColumn(TimeInterval slot, string headerText)
	{
		var column = new DataGridViewTextBoxColumn { HeaderText = headerText, Width = isAllDayEvent ? 80 : 40, Tag = slot, SortMode = DataGridViewColumnSortMode.NotSortable };
		dataGrid.Columns.Add(column);
	}

	private bool IsWorkingDay(DayOfWeek dayOfWeek)
	{
		DaysOfWeek day = dayOfWeek switch
		{
			DayOfWeek.Monday => DaysOfWeek.Monday,
			DayOfWeek.Tuesday => DaysOfWeek.Tuesday,
			DayOfWeek.Wednesday => DaysOfWeek.Wednesday,
			DayOfWeek.Thursday => DaysOfWeek.Thursday,
			DayOfWeek.Friday => DaysOfWeek.Friday,
			DayOfWeek.Saturday => DaysOfWeek.Saturday,
			_ => DaysOfWeek.Sunday,
		};
		return (workingDays & day) != 0;
	}

	/// <summary>Slots inside the suggested time are drawn highlighted.</summary>
	private void dataGrid_CellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
	{
		if (e.ColumnIndex <= 0 || e.CellStyle == null)
			return;

		if (dataGrid.Columns[e.ColumnIndex].Tag is TimeInterval slot && suggestedTime.Overlaps(slot.Start, slot.End) && slot.Start < suggestedTime.End)
			e.CellStyle.BackColor = SystemColors.Highlight;
	}

	protected override void OnColumnHeaderBackColorChanged(EventArgs e)
	{
		base.OnColumnHeaderBackColorChanged(e);
		// The grid's own header style would draw over the color.
		dataGrid.EnableHeadersVisualStyles = false;
		dataGrid.ColumnHeadersDefaultCellStyle.BackColor = ColumnHeaderBackColor;
	}
}

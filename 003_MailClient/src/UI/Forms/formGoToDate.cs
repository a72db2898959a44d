/*
 * Modal dialog that returns a day and a calendar view. The constructor's values pass through the
 * SelectedDate and SelectedShowIn setters, which fit them to what the picker and the combo box can
 * hold; the getters read the controls back.
 */
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for the date the calendar should show and the view to show it in (day, work week, week
/// or month).
/// </summary>
public class formGoToDate : Form
{
	/// <summary>The views the calendar can show a date in.</summary>
	public enum CalendarViewType
	{
		/// <summary>
		/// The order must match the combo box items, because SelectedShowIn converts between the
		/// two by index.
		/// </summary>
		DayView,
		WorkWeekView,
		WeekView,
		MonthView,
	}

	private readonly DateTimePicker pickerDate;
	private readonly ComboBox comboShowIn;

	public formGoToDate(DateTime date, CalendarViewType showIn)
	{
		Text = "Go to date";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		layout.Controls.Add(new Label { Text = "Date:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		pickerDate = new DateTimePicker { Format = DateTimePickerFormat.Long, Width = 200 };
		layout.Controls.Add(pickerDate, 1, 0);
		layout.Controls.Add(new Label { Text = "Show in:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		comboShowIn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
		comboShowIn.Items.AddRange(new object[] { "Day", "Work week", "Week", "Month" });
		layout.Controls.Add(comboShowIn, 1, 1);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		var today = new Button { Text = "Today", AutoSize = true };
		// Only moves the picker to today; the dialog stays open.
		today.Click += (s, e) => pickerDate.Value = DateTime.Today;
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		buttons.Controls.Add(today);
		layout.Controls.Add(buttons, 0, 2);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;

		// Set after the controls exist so that the setters' adjustments apply.
		SelectedDate = date;
		SelectedShowIn = showIn;
	}

	/// <summary>The date chosen.</summary>
	public DateTime SelectedDate
	{
		get => pickerDate.Value.Date;
		// Dates outside the picker's range, such as DateTime.MinValue, are replaced by today;
		// other dates lose their time of day.
		set => pickerDate.Value = value < DateTimePicker.MinimumDateTime || value > DateTimePicker.MaximumDateTime ? DateTime.Today : value.Date;
	}

	/// <summary>The view chosen.</summary>
	public CalendarViewType SelectedShowIn
	{
		// No selection (index -1) reads as DayView.
		get => (CalendarViewType)Math.Max(0, comboShowIn.SelectedIndex);
		set => comboShowIn.SelectedIndex = (int)value;
	}
}

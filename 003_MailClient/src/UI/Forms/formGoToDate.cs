using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a date to show in the calendar and the view to show it in.
/// </summary>
public class formGoToDate : System.Windows.Forms.Form
{
	/// <summary>
	/// The calendar views that the date can be shown in.
	/// </summary>
	public enum CalendarViewType
	{
		DayView,
		WeekView,
		WorkWeekView,
		MonthView,
	}

	private readonly DateTimePicker datePicker;
	private readonly ComboBox comboShowIn;

	public formGoToDate(DateTime date, CalendarViewType showIn)
	{
		Text = Resources.UI.Forms.GoToDateTitle;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		datePicker = new DateTimePicker { Format = DateTimePickerFormat.Long, Value = date, Width = 220 };
		comboShowIn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
		comboShowIn.Items.AddRange(new object[]
		{
			Resources.UI.Forms.GoToDateDayView,
			Resources.UI.Forms.GoToDateWeekView,
			Resources.UI.Forms.GoToDateWorkWeekView,
			Resources.UI.Forms.GoToDateMonthView,
		});
		comboShowIn.SelectedIndex = (int)showIn;

		var buttonOk = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK };
		var buttonCancel = new Button { Text = Resources.UI.Controls_base.Cancel, DialogResult = DialogResult.Cancel };
		var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
		layout.Controls.Add(new Label { Text = Resources.UI.Forms.GoToDateDate, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		layout.Controls.Add(datePicker, 1, 0);
		layout.Controls.Add(new Label { Text = Resources.UI.Forms.GoToDateShowIn, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		layout.Controls.Add(comboShowIn, 1, 1);
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOk);
		layout.Controls.Add(buttons, 0, 2);
		layout.SetColumnSpan(buttons, 2);
		Controls.Add(layout);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
	}

	/// <summary>
	/// The date chosen.
	/// </summary>
	public DateTime SelectedDate => datePicker.Value.Date;

	/// <summary>
	/// The view chosen.
	/// </summary>
	public CalendarViewType SelectedShowIn => (CalendarViewType)Math.Max(0, comboShowIn.SelectedIndex);
}

using System.ComponentModel;
using System.Windows.Forms;
using MailClient.UI.Controls.Calendar;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// Holds the calendar shown in the theme preview.
/// </summary>
public class ControlCalendarVisualizer : UserControl
{
	private readonly controlCalendar calendar;

	public ControlCalendarVisualizer()
	{
		calendar = new controlCalendar { Dock = DockStyle.Fill, Name = nameof(calendar) };
		Controls.Add(calendar);
		Size = new System.Drawing.Size(500, 400);
	}

	/// <summary>
	/// The calendar.
	/// </summary>
	[Browsable(false)]
	public controlCalendar Calendar => calendar;
}

using System.Drawing;
using System.Windows.Forms;
using MailClient.Schedule;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows the source text of an item (its iCalendar text, ...) read-only, in a fixed-width font.
/// </summary>
public class formSource : System.Windows.Forms.Form
{
	public formSource(string title, string source)
	{
		Text = title;
		StartPosition = FormStartPosition.CenterScreen;
		ShowIcon = false;
		ClientSize = new Size(640, 480);
		Controls.Add(new TextBox
		{
			Dock = DockStyle.Fill,
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			Font = new Font(FontFamily.GenericMonospace, 9f),
			Text = source.Replace("\r\n", "\n").Replace("\n", "\r\n"),
		});
	}

	/// <summary>
	/// A window with the iCalendar text of the event or task.
	/// </summary>
	public static formSource CreateICalendarView(IScheduleObject item) =>
		new formSource(string.Format(Resources.UI.Forms.SourceViewTitle, item.Summary), item.GetCalendar().Compose());
}

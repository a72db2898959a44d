using System.Text;
using System.Windows.Forms;
using MailClient.Storage.Application.Task;

namespace MailClient.Printing.Task;

/// <summary>
/// The details of the task chosen in the task list, read-only: its summary, dates, status,
/// location and description.
/// </summary>
public class ControlTaskDetail : UserControl
{
	private readonly System.Windows.Forms.TextBox textDetail;
	private TaskItem? task;

	public ControlTaskDetail()
	{
		textDetail = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None };
		Controls.Add(textDetail);
	}

	/// <summary>
	/// The task shown (null shows nothing).
	/// </summary>
	public TaskItem? Task
	{
		get => task;
		set
		{
			task = value;
			textDetail.Text = value == null ? string.Empty : Describe(value);
		}
	}

	private static string Describe(TaskItem item)
	{
		var text = new StringBuilder();
		text.AppendLine(item.Summary);
		if (item.Due != DateTime.MinValue && item.Due != DateTime.MaxValue)
			text.AppendLine(item.Due.ToString("g", System.Globalization.CultureInfo.CurrentCulture));
		text.AppendLine(MailClient.UI.Schedule.CommonOperations.MapScheduleStatusToTaskStatus(item.UserStatus));
		if (!string.IsNullOrEmpty(item.Location))
			text.AppendLine(item.Location);
		if (!string.IsNullOrEmpty(item.Description))
		{
			text.AppendLine();
			text.Append(item.Description);
		}
		return text.ToString();
	}
}

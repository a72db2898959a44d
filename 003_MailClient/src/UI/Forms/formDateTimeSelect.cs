using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Lets the user pick a date and time (a date only for the expiration date of cloud
/// attachments): when to show a snoozed item, when to send, when to be told of a missing reply.
/// </summary>
public class formDateTimeSelect : System.Windows.Forms.Form
{
	/// <summary>
	/// What the date is picked for.
	/// </summary>
	public enum DateTimeSelectFormMode
	{
		Snooze,
		ChatSnooze,
		DelayedSend,
		WatchForReplyNotifyWhenNotReplied,
		CloudAttachmentExpirationDate,
		CloudAttachmentExpirationDateTime,
	}

	private readonly DateTimePicker pickerDate;
	private readonly DateTimePicker pickerTime;

	public formDateTimeSelect(DateTimeSelectFormMode mode)
	{
		Mode = mode;
		Text = mode switch
		{
			DateTimeSelectFormMode.Snooze or DateTimeSelectFormMode.ChatSnooze => Resources.UI.Notifications.Snooze,
			DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied => Resources.UI.Notifications.WatchForReply,
			_ => Resources.UI.Reminders.SnoozeButtonPickDateAndTime,
		};
		StartPosition = FormStartPosition.CenterParent;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ShowInTaskbar = false;
		MinimizeBox = MaximizeBox = false;
		ClientSize = new System.Drawing.Size(300, 110);

		DateTime start = DateTime.Now.AddHours(1);
		start = new DateTime(start.Year, start.Month, start.Day, start.Hour, 0, 0);
		pickerDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(12, 14), Width = 130, MinDate = DateTime.Today, Value = start.Date };
		pickerTime = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Location = new System.Drawing.Point(156, 14), Width = 130, Value = start };
		pickerTime.Visible = mode != DateTimeSelectFormMode.CloudAttachmentExpirationDate;
		var ok = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Location = new System.Drawing.Point(130, 70), Width = 75 };
		var cancel = new Button { Text = Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(211, 70), Width = 75 };
		Controls.AddRange(new Control[] { pickerDate, pickerTime, ok, cancel });
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>
	/// What the date is picked for.
	/// </summary>
	public DateTimeSelectFormMode Mode { get; }

	/// <summary>
	/// The date and time picked (local time).
	/// </summary>
	public DateTime SelectedDate
	{
		get => pickerTime.Visible ? pickerDate.Value.Date + pickerTime.Value.TimeOfDay : pickerDate.Value.Date;
		set
		{
			if (value == DateTime.MinValue)
				return;
			DateTime local = value.Kind == DateTimeKind.Utc ? value.ToLocalTime() : value;
			if (local.Date < pickerDate.MinDate)
				pickerDate.MinDate = local.Date;
			pickerDate.Value = local.Date;
			pickerTime.Value = local;
		}
	}
}

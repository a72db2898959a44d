using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a date and time in the future: until when to snooze, when to send, by when a reply
/// is expected, until when a shared link stays valid. The mode sets the title, the text and the
/// first value offered.
/// </summary>
public class formDateTimeSelect : Form
{
	/// <summary>What the date and time are for.</summary>
	public enum DateTimeSelectFormMode
	{
		/// <summary>Until when a message or reminder is snoozed.</summary>
		Snooze,
		/// <summary>When a message is sent.</summary>
		DelayedSend,
		/// <summary>When to be told if a sent message has no reply yet.</summary>
		WatchForReplyNotifyWhenNotReplied,
		/// <summary>Until when chat notifications are snoozed.</summary>
		ChatSnooze,
		/// <summary>When the shared link of a cloud attachment expires (date and time).</summary>
		CloudAttachmentExpirationDateTime,
		/// <summary>When the shared link of a cloud attachment expires (date only).</summary>
		CloudAttachmentExpirationDate,
	}

	private readonly DateTimeSelectFormMode mode;
	private readonly DateTimePicker pickerDate;
	private readonly DateTimePicker pickerTime;
	private readonly Label labelError;

	public formDateTimeSelect(DateTimeSelectFormMode mode)
	{
		this.mode = mode;

		(string title, string description) = mode switch
		{
			DateTimeSelectFormMode.Snooze => ("Snooze", "Snooze until:"),
			DateTimeSelectFormMode.DelayedSend => ("Send later", "Send the message on:"),
			DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied => ("Watch for reply", "Notify me if no reply has arrived by:"),
			DateTimeSelectFormMode.ChatSnooze => ("Snooze notifications", "Do not disturb until:"),
			_ => ("Link expiration", "The shared link expires on:"),
		};

		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		var label = new Label { Text = description, AutoSize = true, Margin = new Padding(3, 3, 3, 6) };
		layout.Controls.Add(label, 0, 0);
		layout.SetColumnSpan(label, 2);

		pickerDate = new DateTimePicker { Format = DateTimePickerFormat.Long, Width = 200 };
		pickerTime = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 100, Visible = !IsDateOnly };
		pickerDate.ValueChanged += (s, e) => Validate();
		pickerTime.ValueChanged += (s, e) => Validate();
		layout.Controls.Add(pickerDate, 0, 1);
		layout.Controls.Add(pickerTime, 1, 1);

		labelError = new Label { AutoSize = true, ForeColor = Color.Firebrick };
		layout.Controls.Add(labelError, 0, 2);
		layout.SetColumnSpan(labelError, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons, 0, 3);
		layout.SetColumnSpan(buttons, 2);
		buttonOk = ok;

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;

		SelectedDate = DefaultDate(DateTime.Now);
	}

	private readonly Button buttonOk;

	public DateTimeSelectFormMode Mode => mode;

	private bool IsDateOnly => mode == DateTimeSelectFormMode.CloudAttachmentExpirationDate;

	/// <summary>The date and time chosen, in local time (midnight for a date only).</summary>
	public DateTime SelectedDate
	{
		get => IsDateOnly ? pickerDate.Value.Date : pickerDate.Value.Date + pickerTime.Value.TimeOfDay;
		set
		{
			var local = value.Kind == DateTimeKind.Utc ? value.ToLocalTime() : value;
			if (local < DateTimePicker.MinimumDateTime || local > DateTimePicker.MaximumDateTime)
				local = DefaultDate(DateTime.Now);
			pickerDate.Value = local.Date;
			pickerTime.Value = new DateTime(2000, 1, 1) + new TimeSpan(local.Hour, local.Minute, 0);
			Validate();
		}
	}

	/// <summary>
	/// The first value offered: snoozes end on the next full hour, sending is delayed by an
	/// hour, a reply is expected within three days, a link lasts a week.
	/// </summary>
	private DateTime DefaultDate(DateTime now)
	{
		var nextHour = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1);
		return mode switch
		{
			DateTimeSelectFormMode.Snooze or DateTimeSelectFormMode.ChatSnooze => nextHour,
			DateTimeSelectFormMode.DelayedSend => nextHour.AddHours(1),
			DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied => nextHour.AddDays(3),
			_ => now.Date.AddDays(7).AddHours(now.Hour),
		};
	}

	/// <summary>Only a moment in the future can be chosen (for a date only: from tomorrow).</summary>
	private new void Validate()
	{
		bool inFuture = IsDateOnly ? SelectedDate > DateTime.Today : SelectedDate > DateTime.Now;
		labelError.Text = inFuture ? string.Empty : "Choose a moment in the future.";
		buttonOk.Enabled = inFuture;
	}
}

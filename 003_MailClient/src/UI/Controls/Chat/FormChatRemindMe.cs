/*
 * Asks in a modal dialog when to be reminded of a chat message, with one hour from now as the
 * default. On OK it starts a WinForms timer that shows the message text in a message box when it
 * fires. Each timer waits in a static list until its first tick, then stops, leaves the list and
 * disposes itself, so each reminder shows once.
 */
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// "Remind me" of a chat message: asks for the time and, when it comes, shows the message again.
/// </summary>
public static class FormChatRemindMe
{
	private static readonly List<System.Windows.Forms.Timer> pending = new List<System.Windows.Forms.Timer>();

	public static void ShowRemindMe(IIMMessage message, IIMAccount account)
	{
		using var form = new Form
		{
			Text = message.Sender?.Caption ?? message.UserUIN,
			FormBorderStyle = FormBorderStyle.FixedDialog,
			StartPosition = FormStartPosition.CenterParent,
			MinimizeBox = false,
			MaximizeBox = false,
			ShowInTaskbar = false,
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
		};
		var picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g", Value = DateTime.Now.AddHours(1), Width = 200 };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		var panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
		panel.Controls.AddRange(new Control[] { picker, ok, cancel });
		form.Controls.Add(panel);
		form.AcceptButton = ok;
		form.CancelButton = cancel;
		if (form.ShowDialog() != DialogResult.OK)
			return;

		var due = picker.Value - DateTime.Now;
		// A time already past gives a negative span, which is clamped to 1 ms so the reminder
		// fires at once; spans over int.MaxValue ms (about 24.8 days) are capped at that.
		var timer = new System.Windows.Forms.Timer { Interval = (int)Math.Max(1, Math.Min(int.MaxValue, due.TotalMilliseconds)) };
		timer.Tick += (s, e) =>
		{
			timer.Stop();
			pending.Remove(timer);
			timer.Dispose();
			MailClient.Common.UI.MessageBox.Show(null, message.Message, message.Sender?.Caption ?? message.UserUIN, MessageBoxButtons.OK, MessageBoxIcon.Information);
		};
		pending.Add(timer);
		timer.Start();
	}
}

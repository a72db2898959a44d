/*
 * Shows a single window listing the reminders that are due now. ShowForm keeps one FormReminders
 * in a static field; asking again restores a minimized window, refreshes it and brings it forward,
 * and closing the window clears the field. The form takes its rows from
 * Program.ReminderManager.ShownItems, rebuilds them every 30 seconds, and keeps the selection
 * across rebuilds. Open, dismiss and snooze first hide the item in the reminder manager and then
 * act on the item; after a dismiss or snooze the list is rebuilt, and the window closes once it is
 * empty.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Schedule;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using MailClient.UI.Forms;

namespace MailClient.Reminders;

using MailClient.UI;

/// <summary>
/// The window of the reminders currently due (<see cref="ShowForm"/>): the events and tasks the
/// reminder manager shows, with when they start or are due; each can be opened, dismissed or
/// snoozed. Only one such window is open; asking again brings it to the front.
/// </summary>
public partial class DesktopReminderManager
{
	private static FormReminders? form;

	/// <summary>Opens the reminders window, or activates it when it is open already.</summary>
	public static void ShowForm()
	{
		if (form != null && !form.IsDisposed)
		{
			if (form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			form.RefreshItems();
			form.Activate();
			return;
		}
		form = new FormReminders();
		// Clearing the field on close makes the next ShowForm build a new window instead of
		// touching a disposed one.
		form.FormClosed += (s, e) => form = null;
		form.Show();
	}

	/// <summary>The items the reminder manager shows now.</summary>
	private static IReadOnlyList<IScheduleObject> GetShownItems()
		=> Program.ReminderManager?.ShownItems?.ToList() ?? new List<IScheduleObject>();

	private sealed class FormReminders : Form
	{
		/// <summary>
		/// The combo box lists these texts in the same order, so its selected index picks the span
		/// here.
		/// </summary>
		private static readonly (string Text, TimeSpan Span)[] SnoozeChoices =
		{
			("5 minutes", TimeSpan.FromMinutes(5)),
			("10 minutes", TimeSpan.FromMinutes(10)),
			("15 minutes", TimeSpan.FromMinutes(15)),
			("30 minutes", TimeSpan.FromMinutes(30)),
			("1 hour", TimeSpan.FromHours(1)),
			("2 hours", TimeSpan.FromHours(2)),
			("4 hours", TimeSpan.FromHours(4)),
			("1 day", TimeSpan.FromDays(1)),
			("1 week", TimeSpan.FromDays(7)),
		};

		private readonly ListView listItems;
		private readonly Button buttonOpen;
		private readonly Button buttonDismiss;
		private readonly Button buttonDismissAll;
		private readonly Button buttonSnooze;
		private readonly ComboBox comboSnooze;
		private readonly System.Windows.Forms.Timer refreshTimer;

		public FormReminders()
		{
			Text = "Reminders";
			StartPosition = FormStartPosition.CenterScreen;
			MinimumSize = new Size(420, 300);
			Size = new Size(520, 360);
			ShowInTaskbar = true;

			listItems = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
			listItems.Columns.Add("Subject", 260);
			listItems.Columns.Add("Due in", 120);
			listItems.Columns.Add("Starts", 140);
			listItems.SelectedIndexChanged += (s, e) => UpdateButtons();
			listItems.DoubleClick += (s, e) => OpenSelected();

			// Four columns: the left buttons, a stretching filler that pushes the rest right, the
			// snooze choices and the snooze button.
			var bottom = new TableLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, ColumnCount = 4, Padding = new Padding(6) };
			bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

			var leftButtons = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
			buttonOpen = new Button { Text = "Open", AutoSize = true };
			buttonOpen.Click += (s, e) => OpenSelected();
			buttonDismiss = new Button { Text = "Dismiss", AutoSize = true };
			buttonDismiss.Click += (s, e) => Dismiss(SelectedItems());
			buttonDismissAll = new Button { Text = "Dismiss all", AutoSize = true };
			buttonDismissAll.Click += (s, e) => Dismiss(AllItems());
			leftButtons.Controls.AddRange(new Control[] { buttonOpen, buttonDismiss, buttonDismissAll });
			bottom.Controls.Add(leftButtons, 0, 0);

			comboSnooze = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, Anchor = AnchorStyles.Right };
			foreach (var choice in SnoozeChoices)
				comboSnooze.Items.Add(choice.Text);
			comboSnooze.SelectedIndex = DefaultSnoozeIndex();
			bottom.Controls.Add(comboSnooze, 2, 0);
			buttonSnooze = new Button { Text = "Snooze", AutoSize = true, Anchor = AnchorStyles.Right };
			buttonSnooze.Click += (s, e) => Snooze(SelectedItems());
			bottom.Controls.Add(buttonSnooze, 3, 0);

			Controls.Add(listItems);
			Controls.Add(bottom);

			// The "due in" texts change with time.
			refreshTimer = new System.Windows.Forms.Timer { Interval = 30_000 };
			refreshTimer.Tick += (s, e) => RefreshItems();
			refreshTimer.Start();

			RefreshItems();
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is disposed with the form, so it stops calling RefreshItems on a closed
			// window.
			if (disposing)
				refreshTimer.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>Fills the list again from the reminder manager, keeping the selection.</summary>
		public void RefreshItems()
		{
			// The selection is kept by item reference, because the rows are rebuilt from scratch.
			var selected = new HashSet<IScheduleObject>(SelectedItems());
			var items = GetShownItems().OrderBy(i => i.StartUtc).ToList();
			listItems.BeginUpdate();
			listItems.Items.Clear();
			DateTime now = DateTime.UtcNow;
			foreach (var item in items)
			{
				var row = new ListViewItem(string.IsNullOrEmpty(item.Summary) ? "(No subject)" : item.Summary) { Tag = item };
				// A task is due at its end time, an event at its start time.
				DateTime when = item is TaskItem ? item.EndUtc : item.StartUtc;
				row.SubItems.Add(FormatDueIn(when - now));
				row.SubItems.Add(item.IsAllDay() ? item.StartLocal.ToShortDateString() : item.StartLocal.ToString("g"));
				row.Selected = selected.Contains(item);
				listItems.Items.Add(row);
			}
			// With nothing selected, the first row is selected, so Dismiss and Snooze are usable
			// at once.
			if (listItems.SelectedItems.Count == 0 && listItems.Items.Count > 0)
				listItems.Items[0].Selected = true;
			listItems.EndUpdate();
			UpdateButtons();
		}

		private static string FormatDueIn(TimeSpan span)
		{
			// For example, 90 minutes past due gives a span of 1:30 and the text "1 h 30 min
			// overdue"; anything under a minute either way is "Now".
			bool overdue = span < TimeSpan.Zero;
			span = span.Duration();
			string text;
			if (span.TotalMinutes < 1)
				return "Now";
			if (span.TotalHours < 1)
				text = (int)span.TotalMinutes + " min";
			else if (span.TotalDays < 1)
				text = (int)span.TotalHours + " h " + span.Minutes + " min";
			else
				text = (int)span.TotalDays + " d " + span.Hours + " h";
			return overdue ? text + " overdue" : text;
		}

		private static int DefaultSnoozeIndex()
		{
			// Picks the choice nearest the default snooze setting; a setting of 20 minutes is 5
			// minutes from "15 minutes" and 10 from "30 minutes", so index 2 wins. On a tie the
			// earlier choice stays, because the comparison is strict.
			TimeSpan preferred = TimeSpan.FromMinutes(5);
			try
			{
				long ticks = Program.Settings.ReminderFormDefaultSnoozeInterval;
				if (ticks > 0)
					preferred = TimeSpan.FromTicks(ticks);
			}
			catch (Exception)
			{
				// Without the setting the first choice is used.
			}
			int best = 0;
			for (int i = 0; i < SnoozeChoices.Length; i++)
			{
				if ((SnoozeChoices[i].Span - preferred).Duration() < (SnoozeChoices[best].Span - preferred).Duration())
					best = i;
			}
			return best;
		}

		private List<IScheduleObject> SelectedItems()
			=> listItems.SelectedItems.Cast<ListViewItem>().Select(r => r.Tag).OfType<IScheduleObject>().ToList();

		private List<IScheduleObject> AllItems()
			=> listItems.Items.Cast<ListViewItem>().Select(r => r.Tag).OfType<IScheduleObject>().ToList();

		private void UpdateButtons()
		{
			bool any = listItems.SelectedItems.Count > 0;
			// Open needs exactly one selected row, though a double click opens the first selected
			// row.
			buttonOpen.Enabled = listItems.SelectedItems.Count == 1;
			buttonDismiss.Enabled = any;
			buttonSnooze.Enabled = any;
			buttonDismissAll.Enabled = listItems.Items.Count > 0;
		}

		private void OpenSelected()
		{
			var item = SelectedItems().FirstOrDefault();
			if (item == null)
				return;
			// The item is hidden from the reminder manager before its form opens, so the rebuilt
			// list no longer shows it.
			Program.ReminderManager?.HideScheduleItem(item);
			if (item is EventItem eventItem)
				formEvent.ShowEventForm(eventItem, formEvent.InitialFocus.General);
			else if (item is TaskItem taskItem)
				formTask.ShowTaskForm(taskItem, null, null, formTask.FocusedUIItem.Unset);
			RefreshItems();
		}

		private void Dismiss(IEnumerable<IScheduleObject> items)
		{
			foreach (var item in items)
			{
				Program.ReminderManager?.HideScheduleItem(item);
				// Only items that have a reminder are dismissed; the others are just hidden.
				if (item.HasReminder)
					item.DismissReminder();
			}
			AfterChange();
		}

		private void Snooze(IEnumerable<IScheduleObject> items)
		{
			// Math.Max guards against an index of -1 when nothing is selected in the combo box.
			TimeSpan span = SnoozeChoices[Math.Max(0, comboSnooze.SelectedIndex)].Span;
			// All selected items are snoozed until the same moment.
			DateTime until = DateTime.UtcNow + span;
			foreach (var item in items)
			{
				Program.ReminderManager?.HideScheduleItem(item);
				item.SnoozeReminder(until);
			}
			AfterChange();
		}

		private void AfterChange()
		{
			RefreshItems();
			// Closes the window once the last reminder has been dismissed or snoozed.
			if (listItems.Items.Count == 0)
				Close();
		}
	}
}

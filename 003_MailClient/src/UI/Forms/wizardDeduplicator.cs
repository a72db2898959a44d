/*
 * Searches the checked folders for stored copies of one item kind and deletes all but one of each.
 * SearchAsync reads the chosen roots on the UI thread, runs FindDuplicates on a worker, and shows
 * one checked row per DuplicateGroup, with the group kept in the row's Tag. RemoveDuplicates takes
 * the checked rows' groups and deletes every item after the first. Copies match only within one
 * folder, by the text key KeyOf builds. Closing the form cancels the shared token, which stops a
 * running search between folders.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;

namespace MailClient.UI.Forms;

/// <summary>
/// Finds items that are in the same folder more than once (messages with the same Message-ID,
/// events and tasks with the same identifier and time, contacts with the same name and
/// addresses) and removes the extra copies, keeping the oldest of each.
/// </summary>
public class wizardDeduplicator : Form
{
	private sealed class DuplicateGroup
	{
		public DuplicateGroup(Folder folder, List<StoredItem> items)
		{
			Folder = folder;
			Items = items;
		}

		public Folder Folder { get; }

		/// <summary>The copies, the one kept first.</summary>
		public List<StoredItem> Items { get; }
	}

	private readonly ItemType itemType;
	private readonly CheckedListBox listFolders;
	private readonly CheckBox checkSubfolders;
	private readonly ListView listDuplicates;
	private readonly Label labelStatus;
	private readonly Button buttonSearch;
	private readonly Button buttonRemove;
	/// <summary>
	/// Cancelled in OnFormClosed and disposed in Dispose; each search reads its token, so closing
	/// the form stops a search that is still running.
	/// </summary>
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	/// <summary>
	/// Results of the last search, replaced by each search and shrunk by RemoveDuplicates; the list
	/// rows refer to these same groups through Tag.
	/// </summary>
	private List<DuplicateGroup> groups = new List<DuplicateGroup>();

	public wizardDeduplicator(ItemType itemType, IEnumerable<Folder> folders)
	{
		// The wizard handles a single kind, because ItemsOf, KeyOf's callers and RemoveDuplicates
		// each switch on one value.
		this.itemType = NormalizeType(itemType);

		Text = "Remove duplicates";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MinimumSize = new Size(520, 440);
		Size = new Size(640, 520);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 65));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		layout.Controls.Add(new Label { AutoSize = true, Text = "Search these folders for " + KindName(this.itemType) + " stored more than once:" });
		listFolders = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
		// Null and repeated folders are skipped, and every listed folder starts checked.
		foreach (var folder in (folders ?? Enumerable.Empty<Folder>()).Where(f => f != null).Distinct())
			listFolders.Items.Add(folder, true);
		layout.Controls.Add(listFolders);

		var searchRow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
		checkSubfolders = new CheckBox { Text = "Include subfolders", AutoSize = true, Margin = new Padding(3, 8, 12, 3) };
		buttonSearch = new Button { Text = "Search", AutoSize = true, MinimumSize = new Size(90, 0) };
		buttonSearch.Click += async (s, e) => await SearchAsync();
		searchRow.Controls.Add(checkSubfolders);
		searchRow.Controls.Add(buttonSearch);
		layout.Controls.Add(searchRow);

		listDuplicates = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, CheckBoxes = true };
		listDuplicates.Columns.Add("Item", 300);
		listDuplicates.Columns.Add("Copies", 60, HorizontalAlignment.Right);
		listDuplicates.Columns.Add("Folder", 200);
		layout.Controls.Add(listDuplicates);

		var bottom = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		labelStatus = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
		bottom.Controls.Add(labelStatus, 0, 0);
		var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		buttonRemove = new Button { Text = "Remove duplicates", AutoSize = true, Enabled = false };
		buttonRemove.Click += (s, e) => RemoveDuplicates();
		buttons.Controls.Add(close);
		buttons.Controls.Add(buttonRemove);
		bottom.Controls.Add(buttons, 1, 0);
		layout.Controls.Add(bottom);

		Controls.Add(layout);
		CancelButton = close;
		AcceptButton = buttonSearch;
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		cancellation.Cancel();
		base.OnFormClosed(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			cancellation.Dispose();
		base.Dispose(disposing);
	}

	private static ItemType NormalizeType(ItemType type)
	{
		// Takes the first flag present in the order Mail, Event, Task, Contact, Note. For example,
		// a value with both the Event and Task bits becomes Event, and a value with none of these
		// bits becomes Mail.
		foreach (var single in new[] { ItemType.Mail, ItemType.Event, ItemType.Task, ItemType.Contact, ItemType.Note })
		{
			if ((type & single) != 0)
				return single;
		}
		return ItemType.Mail;
	}

	private static string KindName(ItemType type) => type switch
	{
		ItemType.Event => "events",
		ItemType.Task => "tasks",
		ItemType.Contact => "contacts",
		ItemType.Note => "notes",
		_ => "messages",
	};

	private async Task SearchAsync()
	{
		// The checked folders and the subfolder choice are read here on the UI thread, because the
		// worker running FindDuplicates must not touch the controls.
		var roots = listFolders.CheckedItems.OfType<Folder>().ToList();
		bool subfolders = checkSubfolders.Checked;
		buttonSearch.Enabled = false;
		buttonRemove.Enabled = false;
		listDuplicates.Items.Clear();
		labelStatus.Text = "Searching…";
		try
		{
			var token = cancellation.Token;
			// The token goes both to Task.Run and into FindDuplicates; a cancellation surfaces as
			// OperationCanceledException and is caught below without any message.
			groups = await System.Threading.Tasks.Task.Run(() => FindDuplicates(roots, subfolders, token), token);
			// The form may have been closed and disposed while the worker ran, and its controls
			// with it.
			if (IsDisposed)
				return;
			listDuplicates.BeginUpdate();
			foreach (var group in groups)
			{
				var row = new ListViewItem(new[] { Describe(group.Items[0]), group.Items.Count.ToString(CultureInfo.CurrentCulture), group.Folder.DisplayPath })
				{
					Tag = group,
					Checked = true,
				};
				listDuplicates.Items.Add(row);
			}
			listDuplicates.EndUpdate();
			// Each group counts its copies minus the kept one: groups of 3 and 2 copies give 3
			// extra copies of 2 items.
			int extra = groups.Sum(g => g.Items.Count - 1);
			labelStatus.Text = groups.Count == 0 ? "No duplicates found." : extra + " extra copies of " + groups.Count + " items found.";
			buttonRemove.Enabled = groups.Count > 0;
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			// Search is re-enabled after success or cancellation, unless the form is gone.
			if (!IsDisposed)
				buttonSearch.Enabled = true;
		}
	}

	private List<DuplicateGroup> FindDuplicates(List<Folder> roots, bool subfolders, CancellationToken token)
	{
		var folders = new List<Folder>();
		var seen = new HashSet<Folder>();
		// The seen set makes each folder visited once, even when roots overlap. Folders that are
		// not physical are not searched, but their subfolders still are when subfolders is on.
		void AddFolder(Folder folder)
		{
			if (!seen.Add(folder))
				return;
			if (folder.IsPhysical)
				folders.Add(folder);
			if (subfolders)
			{
				foreach (var subfolder in folder.Subfolders)
					AddFolder(subfolder);
			}
		}
		foreach (var root in roots)
			AddFolder(root);

		var result = new List<DuplicateGroup>();
		foreach (var folder in folders)
		{
			token.ThrowIfCancellationRequested();
			// Items are grouped per folder, so identical items in two folders never form a group;
			// items whose key is null are left out.
			foreach (var group in ItemsOf(folder).GroupBy(KeyOf).Where(g => g.Key != null))
			{
				// Sorts oldest first. A Created of DateTime.MinValue sorts as newest and ties go
				// to the lower Oid, so Items[0] is the copy that is kept.
				var copies = group.OrderBy(i => i.Created == DateTime.MinValue ? DateTime.MaxValue : i.Created).ThenBy(i => i.Oid).ToList();
				if (copies.Count > 1)
					result.Add(new DuplicateGroup(folder, copies));
			}
		}
		return result;
	}

	/// <summary>
	/// Each branch copies the folder's collection into a list that the worker then enumerates.
	/// </summary>
	private IEnumerable<StoredItem> ItemsOf(Folder folder) => itemType switch
	{
		ItemType.Event => folder.EventItems.Cast<StoredItem>().ToList(),
		ItemType.Task => folder.TaskItems.Cast<StoredItem>().ToList(),
		ItemType.Contact => folder.ContactItems.Cast<StoredItem>().ToList(),
		ItemType.Note => folder.NoteItems.Cast<StoredItem>().ToList(),
		_ => folder.MailItems.Cast<StoredItem>().ToList(),
	};

	/// <summary>What makes two items copies of each other; null for items never taken as copies.</summary>
	private static string KeyOf(StoredItem item)
	{
		// Each key starts with the kind, so keys of different kinds never match; mail that has a
		// Message-ID is matched on it alone.
		switch (item)
		{
			case MailItem mail:
				string messageId = mail.Envelope?.MessageId?.Id;
				if (!string.IsNullOrEmpty(messageId))
					return "id:" + messageId;
				// Messages without a Message-ID count as copies when sender, date and subject match.
				return "mail:" + mail.Envelope?.From?.Address + "|" + mail.Envelope?.OriginationDate.Ticks + "|" + mail.Subject;
			case EventItem evnt:
				// Recurrence id, start and end are part of the key, so separate occurrences
				// sharing one Uid do not match.
				return "event:" + evnt.Uid + "|" + evnt.RecurrenceIdUtc.Ticks + "|" + evnt.StartUtc.Ticks + "|" + evnt.EndUtc.Ticks + "|" + evnt.Summary;
			case TaskItem task:
				return "task:" + task.Uid + "|" + task.RecurrenceIdUtc.Ticks + "|" + task.EndUtc.Ticks + "|" + task.Summary;
			case ContactItem contact:
				// Addresses are lower-cased and sorted, and numbers are sorted, so their order and
				// the case of addresses do not matter. A contact with a blank FileAs and empty
				// address text is never matched.
				string emails = string.Join(",", contact.Emails.Select(e => e.Email?.Address?.ToLowerInvariant()).OrderBy(a => a));
				string phones = string.Join(",", contact.Telephones.Select(t => t.ToString()).OrderBy(t => t));
				if (string.IsNullOrWhiteSpace(contact.FileAs) && emails.Length == 0)
					return null;
				return "contact:" + contact.Type + "|" + contact.FileAs + "|" + emails + "|" + phones;
			case NoteItem note:
				// A note matches only on its whole vNote text, converted to a string; an empty
				// text leaves it unmatched.
				string text = Convert.ToString(note.vNote, CultureInfo.InvariantCulture);
				return string.IsNullOrEmpty(text) ? null : "note:" + text;
			default:
				return null;
		}
	}

	private static string Describe(StoredItem item) => item switch
	{
		MailItem mail => (string.IsNullOrEmpty(mail.Subject) ? "(No subject)" : mail.Subject) + " – " + mail.Envelope?.From,
		EventItem evnt => evnt.Summary + " – " + evnt.StartLocal.ToString("g", CultureInfo.CurrentCulture),
		TaskItem task => task.Summary,
		ContactItem contact => contact.FileAs,
		_ => item.ToString(),
	};

	private void RemoveDuplicates()
	{
		// Works on the groups stored in the rows' Tag rather than on a new search, so it removes
		// exactly the items listed when that search ran.
		var chosen = listDuplicates.CheckedItems.Cast<ListViewItem>().Select(r => r.Tag).OfType<DuplicateGroup>().ToList();
		if (chosen.Count == 0)
			return;
		int extra = chosen.Sum(g => g.Items.Count - 1);
		if (MailClient.Common.UI.MessageBox.Show(this, "Remove " + extra + " extra copies? The oldest copy of each item is kept.", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return;

		int removed = 0;
		var failures = new List<string>();
		foreach (var group in chosen)
		{
			// Skip(1) keeps the oldest copy; the casts match because every group was filled by
			// ItemsOf for this same itemType.
			var extras = group.Items.Skip(1).ToList();
			try
			{
				switch (itemType)
				{
					case ItemType.Event:
						group.Folder.EventItems.RemoveRange(extras.Cast<EventItem>());
						break;
					case ItemType.Task:
						group.Folder.TaskItems.RemoveRange(extras.Cast<TaskItem>());
						break;
					case ItemType.Contact:
						group.Folder.ContactItems.RemoveRange(extras.Cast<ContactItem>());
						break;
					case ItemType.Note:
						group.Folder.NoteItems.RemoveRange(extras.Cast<NoteItem>());
						break;
					default:
						group.Folder.MailItems.RemoveRange(extras.Cast<MailItem>());
						break;
				}
				removed += extras.Count;
			}
			catch (Exception ex) when (ex is InvalidOperationException or OperationException or IOException)
			{
				// Only these three exception types are caught. A failing group is recorded, and
				// the remaining groups are still processed.
				failures.Add(group.Folder.DisplayPath + ": " + ex.Message);
			}
		}

		// Every checked row leaves the list, and its group leaves groups, whether or not its
		// removal failed. The removed count includes successful groups only, and failures are
		// listed in the message box that follows.
		foreach (var row in listDuplicates.CheckedItems.Cast<ListViewItem>().ToList())
			listDuplicates.Items.Remove(row);
		groups = groups.Except(chosen).ToList();
		buttonRemove.Enabled = groups.Count > 0;
		labelStatus.Text = removed + " copies removed.";
		if (failures.Count > 0)
			MailClient.Common.UI.MessageBox.Show(this, "Some copies could not be removed:" + Environment.NewLine + string.Join(Environment.NewLine, failures), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}
}

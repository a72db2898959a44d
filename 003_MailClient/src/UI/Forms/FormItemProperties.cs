/*
 * Shows a read-only property list and a source text for a stored or unstored message, an event or
 * task, or a contact. The private constructor builds two tabs and a Close button; each public
 * constructor chains to it and fills rows through Add. Add drops blank values and flattens line
 * breaks, and SetSource at the end removes the Source tab when there is no text. Messages share
 * AddMail for envelope fields, and stored items share AddStored for folder, account and dates; a
 * context menu copies the selected rows as name: value lines.
 */
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows the properties of an item: a list of its main properties (where it is kept, when it was
/// made and changed, what it says) and its source (the header of a message, the iCalendar text of
/// an event or task). Read only.
/// </summary>
public class FormItemProperties : Form
{
	/// <summary>
	/// Two columns: the property name in the item text and the value in the first sub-item, which
	/// CopySelected reads.
	/// </summary>
	private readonly ListView listProperties;
	private readonly TextBox textSource;
	private readonly TabControl tabs;
	private readonly TabPage pageSource;

	private FormItemProperties()
	{
		Text = "Properties";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MinimumSize = new Size(420, 360);
		Size = new Size(560, 520);

		tabs = new TabControl { Dock = DockStyle.Fill };
		var pageGeneral = new TabPage("General");
		listProperties = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
		listProperties.Columns.Add("Property", 150);
		listProperties.Columns.Add("Value", 360);
		var copyMenu = new ContextMenuStrip();
		copyMenu.Items.Add("Copy", null, (s, e) => CopySelected());
		listProperties.ContextMenuStrip = copyMenu;
		pageGeneral.Controls.Add(listProperties);
		tabs.TabPages.Add(pageGeneral);

		pageSource = new TabPage("Source");
		// Monospaced at the form's font size, with no wrapping, so each header or iCalendar line
		// stays on one row and is scrolled sideways when long.
		textSource = new TextBox
		{
			Dock = DockStyle.Fill,
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			Font = new Font(FontFamily.GenericMonospace, Font.Size),
			BackColor = SystemColors.Window,
		};
		pageSource.Controls.Add(textSource);
		tabs.TabPages.Add(pageSource);

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		buttons.Controls.Add(close);

		Controls.Add(tabs);
		Controls.Add(buttons);
		CancelButton = close;
		// Close is both Cancel and Accept, so Enter and Esc both close the window.
		AcceptButton = close;
	}

	/// <summary>The properties of a stored message.</summary>
	public FormItemProperties(MailItem mail)
		: this()
	{
		if (mail == null)
			throw new ArgumentNullException(nameof(mail));
		Text = Title(mail.Subject);
		AddMail(mail);
		Add("Received", FormatDate(mail.ReceivedDate));
		Add("Size", FormatSize(mail.Size));
		Add("Flags", mail.Flags.ToString());
		AddStored(mail);
		SetSource(HeaderText(mail));
	}

	/// <summary>The properties of a message that is not stored (an attached message, a file).</summary>
	public FormItemProperties(IMail mail)
		: this()
	{
		if (mail == null)
			throw new ArgumentNullException(nameof(mail));
		// A stored message passed as IMail also gets the stored rows, but unlike the MailItem
		// constructor it gets no Flags row.
		if (mail is MailItem stored)
		{
			Text = Title(stored.Subject);
			AddMail(stored);
			Add("Received", FormatDate(stored.ReceivedDate));
			Add("Size", FormatSize(stored.Size));
			AddStored(stored);
		}
		else
		{
			Text = Title(mail.Envelope?.Subject);
			AddMail(mail);
		}
		SetSource(HeaderText(mail));
	}

	/// <summary>The properties of an event or a task.</summary>
	public FormItemProperties(IScheduleObject item)
		: this()
	{
		if (item == null)
			throw new ArgumentNullException(nameof(item));
		Text = Title(item.Summary);
		Add("Subject", item.Summary);
		// All-day items show only the long date ("D"); others show the full date with short time
		// ("f"). Tasks label these Start and Due, events Starts and Ends.
		Add(item is TaskItem ? "Start" : "Starts", item.IsAllDay() ? item.StartLocal.ToString("D", CultureInfo.CurrentCulture) : FormatDate(item.StartLocal));
		Add(item is TaskItem ? "Due" : "Ends", item.IsAllDay() ? item.EndLocal.ToString("D", CultureInfo.CurrentCulture) : FormatDate(item.EndLocal));
		Add("Location", item.Location);
		Add("Organizer", JoinName(item.OrganizerDisplayName, item.OrganizerAddress?.OriginalString));
		Add("Attendees", item.Attendees?.Count > 0 ? item.Attendees.Count.ToString(CultureInfo.CurrentCulture) : null);
		Add("Status", item.Status.ToString());
		Add("Repeats", item.Recurrence != null ? "Yes" : "No");
		Add("Reminder", item.HasReminder ? FormatDate(item.NextReminderLocal) : "None");
		Add("Categories", item.CategoryNames?.Count > 0 ? string.Join(", ", item.CategoryNames) : null);
		Add("UID", item.Uid);
		Add("Created", FormatDate(item.Created));
		Add("Modified", FormatDate(item.LastModified));
		Add("Folder", item.Folder?.DisplayPath);
		Add("Account", item.Folder?.Account?.ToString());
		// Composing the iCalendar text may throw these exception types; the window then opens
		// without the Source tab instead of failing.
		try
		{
			SetSource(item.GetCalendar().Compose());
		}
		catch (Exception ex) when (ex is InvalidOperationException or NotSupportedException or ArgumentException or FormatException)
		{
			SetSource(null);
		}
	}

	/// <summary>The properties of a contact or a distribution list.</summary>
	public FormItemProperties(ContactItem contact)
		: this()
	{
		if (contact == null)
			throw new ArgumentNullException(nameof(contact));
		Text = Title(contact.FileAs);
		Add("File as", contact.FileAs);
		Add("Type", contact.Type.ToString());
		Add("Company", contact.Organization);
		Add("Job title", contact.Title);
		Add("E-mail", string.Join(", ", contact.Emails.Select(e => e.ToString())));
		Add("Phone", string.Join(", ", contact.Telephones.Select(t => t.ToString())));
		Add("UID", contact.ComponentUid);
		Add("Categories", contact.CategoryNames.Count > 0 ? string.Join(", ", contact.CategoryNames) : null);
		AddStored(contact);
		// Contacts have no source text, so the Source tab is removed.
		SetSource(null);
	}

	private void AddMail(IMail mail)
	{
		// Without an envelope no message row is added, not even Attachments.
		var envelope = mail.Envelope;
		if (envelope == null)
			return;
		Add("Subject", envelope.Subject);
		Add("From", envelope.From?.ToString());
		// Sender is listed only when it is set and not equal to From by the != operator.
		Add("Sender", envelope.Sender != null && envelope.Sender != envelope.From ? envelope.Sender.ToString() : null);
		Add("To", Join(envelope.To));
		Add("Cc", Join(envelope.CC));
		Add("Bcc", Join(envelope.Bcc));
		Add("Reply to", envelope.ReplyTo?.ToString());
		// DateTime.MinValue marks an unknown sent date; a known date is converted to local time
		// first.
		Add("Sent", envelope.OriginationDate == DateTime.MinValue ? null : FormatDate(envelope.OriginationDate.ToLocalTime()));
		Add("Importance", envelope.Importance.ToString());
		Add("Message-ID", envelope.MessageId?.Id);
		// Only these three exception types are caught and leave the Attachments row out; any other
		// exception still propagates.
		try
		{
			int attachments = mail.Attachments?.Count() ?? 0;
			Add("Attachments", attachments > 0 ? attachments.ToString(CultureInfo.CurrentCulture) : null);
		}
		catch (Exception ex) when (ex is NotDownloadedException or IOException or InvalidOperationException)
		{
			// The message is not (fully) downloaded; its attachments are unknown.
		}
	}

	private void AddStored(StoredItem item)
	{
		// Only messages get Categories here; the contact constructor adds its own Categories row
		// before calling this.
		Add("Categories", item is MailItem && item.CategoryNames.Count > 0 ? string.Join(", ", item.CategoryNames) : null);
		Add("Folder", item.Folder?.DisplayPath);
		Add("Account", item.Folder?.Account?.ToString());
		// Created and Updated are converted to local time here, while the schedule constructor
		// passes its Created and LastModified unconverted.
		Add("Created", item.Created == DateTime.MinValue ? null : FormatDate(item.Created.ToLocalTime()));
		Add("Modified", item.Updated == DateTime.MinValue ? null : FormatDate(item.Updated.ToLocalTime()));
	}

	/// <summary>Adds a property; empty values are left out.</summary>
	private void Add(string name, string value)
	{
		if (string.IsNullOrWhiteSpace(value))
			return;
		// Line breaks become spaces so a multi-line value keeps to one list row.
		listProperties.Items.Add(new ListViewItem(new[] { name, value.Replace("\r", " ").Replace("\n", " ") }));
	}

	private void SetSource(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			tabs.TabPages.Remove(pageSource);
			return;
		}
		// CRLF is first folded to LF so it is not doubled, then each LF becomes
		// Environment.NewLine; a lone CR stays as it is.
		textSource.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
	}

	private void CopySelected()
	{
		var text = new StringBuilder();
		// Each selected row becomes "name: value" on its own line; nothing is copied when no row
		// is selected.
		foreach (ListViewItem row in listProperties.SelectedItems)
			text.Append(row.Text).Append(": ").AppendLine(row.SubItems[1].Text);
		if (text.Length == 0)
			return;
		try
		{
			// SetText throws ExternalException when the clipboard cannot be opened; the copy is
			// then dropped without a message.
			Clipboard.SetText(text.ToString());
		}
		catch (System.Runtime.InteropServices.ExternalException)
		{
			// The clipboard is in use by another application.
		}
	}

	private static string HeaderText(IMail mail)
	{
		// Null for a null message or missing headers, which makes SetSource drop the Source tab.
		if (mail?.Headers == null)
			return null;
		var text = new StringBuilder();
		foreach (var header in mail.Headers)
			text.Append(header.Key).Append(": ").AppendLine(header.Value);
		return text.ToString();
	}

	private static string Title(string subject) => string.IsNullOrWhiteSpace(subject) ? "Properties" : subject + " – Properties";

	private static string Join(IEnumerable<MailAddress> addresses)
		=> addresses == null ? null : string.Join(", ", addresses.Where(a => a != null).Select(a => a.ToString()));

	private static string JoinName(string name, string address)
	{
		// The prefix is matched without regard to case and its 7 characters are removed, so
		// "MAILTO:x" with name "N" gives "N <x>". With no name only the address is returned, and
		// with no address only the name.
		if (address != null && address.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			address = address.Substring(7);
		if (string.IsNullOrEmpty(name))
			return address;
		return string.IsNullOrEmpty(address) ? name : name + " <" + address + ">";
	}

	/// <summary>
	/// MinValue and MaxValue mean no date and give null, which Add leaves out.
	/// </summary>
	private static string FormatDate(DateTime date)
		=> date == DateTime.MinValue || date == DateTime.MaxValue ? null : date.ToString("f", CultureInfo.CurrentCulture);

	private static string FormatSize(long bytes)
	{
		// Zero or negative sizes give null, so there is no Size row. Units step by 1024 with one
		// optional decimal in the current culture: 512 gives "512 B", 1536 gives "1.5 KB", 3145728
		// gives "3 MB".
		if (bytes <= 0)
			return null;
		if (bytes < 1024)
			return bytes.ToString(CultureInfo.CurrentCulture) + " B";
		if (bytes < 1024 * 1024)
			return (bytes / 1024.0).ToString("0.#", CultureInfo.CurrentCulture) + " KB";
		return (bytes / (1024.0 * 1024.0)).ToString("0.#", CultureInfo.CurrentCulture) + " MB";
	}
}

/*
 * Builds the HTML block shown above a message that carries an iTIP scheduling message, and carries
 * out what its links ask for. WriteHTMLUserInterface writes a header. For a supported message with
 * a schedule object, it then writes buttons (unless read-only), a hidden progress line, details, a
 * calendar picture and the description. Every element id starts with the hash id from
 * GetImipMessageId, so the functions from GetJavaScript and the script from
 * GetHideButtonsJavaScript can find them, and the class names must match
 * GetHTMLUserInterfaceStylesheet. Buttons are itip: links made by ActionLink.
 * ProcessUserInterfaceAction reads those links back with Segment, maps the action to an
 * ItipActionType, updates the calendar through ImipProcessor.Update and then may send the
 * response. The showAttendees, showDescription, proposenewtime and showCalendar links are not
 * among its cases; passing one makes it throw FormatException.
 */
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Imip;
using MailClient.Schedule.Itip;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Schedule.Imip;

/// <summary>
/// The block shown above a message that carries a scheduling message (an invitation, a reply, a
/// cancellation...): its HTML, style sheet and script, the links of its buttons, and what those
/// links do.
/// </summary>
/// <remarks>
/// An action link has the form <c>itip:action/invitation-id/message-id</c>, where the invitation
/// id comes from <see cref="GetImipMessageId(ItipMessage)"/> and the message id is the one of the
/// displayed message; the reply menu of a response button adds <c>/noreply</c> or
/// <c>/comment/text</c>. The calendar link is <c>itip:showCalendar/account/folder/ticks</c>.
/// </remarks>
public static class ImipUserInterface
{
	/// <summary>The size of the picture of the invitation's day in the calendar.</summary>
	public static readonly Size CALENDAR_SNAPSHOT_SIZE = new Size(320, 240);

	/// <summary>How many attendees are listed before "show all".</summary>
	private const int VisibleAttendees = 5;

	/// <summary>
	/// Optional segments after the third one of a link. For example,
	/// itip:accept/ID/MSG/comment/Running%20late sets the comment to "Running late", while a
	/// trailing /noreply stops the answer from being sent.
	/// </summary>
	private const string NoReply = "noreply";
	private const string Comment = "comment";

	/// <summary>The id of the invitation in the page and in its action links (letters and digits only).</summary>
	public static string GetImipMessageId(ItipMessage message)
	{
		// The hash needs a message; a null one is rejected rather than hashed as empty.
		if (message == null)
			throw new ArgumentNullException(nameof(message));
		using var md5 = MD5.Create();
		// The type and uid are joined with a bar, so one uid gives different ids for, say, a
		// request and its cancellation. The same message gives the same id each time it is
		// displayed. A null uid hashes as empty.
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(message.Type + "|" + (message.Uid ?? string.Empty)));
		// MD5 yields 16 bytes, written as 32 lowercase hex digits, so the id is "imip" plus 32
		// characters, 36 in all, which is the initial capacity.
		var id = new StringBuilder("imip", 36);
		foreach (byte b in hash)
			id.Append(b.ToString("x2"));
		return id.ToString();
	}

	/// <summary>The invitation id of an action link.</summary>
	public static string GetImipMessageId(Uri address) => Segment(address, 1);

	/// <summary>The id of the displayed message in an action link.</summary>
	public static string GetEmailMessageId(Uri address) => Segment(address, 2);

	/// <summary>The script that hides the buttons of the invitation of an action link and shows that the action runs.</summary>
	public static string GetHideButtonsJavaScript(Uri address)
	{
		// The id is read from the link rather than recomputed, so it is escaped for a
		// single-quoted script string before being put into the call.
		string id = JsString(GetImipMessageId(address));
		// The typeof check keeps the script from throwing in a page where the block's functions
		// were not loaded.
		return "if (typeof hideImipButtons === 'function') { hideImipButtons('" + id + "'); }";
	}

	/// <summary>The style sheet of the invitation block.</summary>
	public static string GetHTMLUserInterfaceStylesheet()
	{
		// The progress line, attendees past the visible count and the "Show more" link start
		// hidden here; only the functions of GetJavaScript reveal them.
		return @"
.emc-invitation { border: 1px solid; border-radius: 6px; margin: 8px 0 12px 0; font-family: inherit; font-size: 13px; overflow: hidden; }
.emc-container section { padding: 8px 12px; border-bottom: 1px solid; }
.emc-container section:last-child { border-bottom: none; }
.emc-title { font-size: 11px; text-transform: uppercase; letter-spacing: 0.05em; opacity: 0.7; }
.emc-summary { font-size: 16px; font-weight: 600; margin-top: 2px; }
.emc-state { margin-top: 4px; opacity: 0.8; }
.emc-buttons a.emc-button { display: inline-block; padding: 4px 12px; margin: 2px 0 2px 0; border: 1px solid rgba(128,128,128,0.5); border-radius: 4px 0 0 4px; text-decoration: none; color: inherit; }
.emc-buttons a.emc-button.emc-single { border-radius: 4px; margin-right: 6px; }
.emc-buttons a.emc-dropdown { display: inline-block; padding: 4px 6px; margin: 2px 6px 2px 0; border: 1px solid rgba(128,128,128,0.5); border-left: none; border-radius: 0 4px 4px 0; text-decoration: none; color: inherit; }
.emc-buttons a:hover { background-color: rgba(128,128,128,0.15); }
.emc-buttons a.emc-link { margin-left: 6px; }
.emc-progress { display: none; opacity: 0.8; }
.emc-details table { border-collapse: collapse; }
.emc-details td { padding: 2px 12px 2px 0; vertical-align: top; }
.emc-details td.emc-label { opacity: 0.7; white-space: nowrap; }
.emc-attendee-more { display: none; }
.emc-status-accepted { color: #2e7d32; }
.emc-status-declined { color: #c62828; }
.emc-status-tentative { color: #b26a00; }
.emc-calendar img { max-width: 100%; border-radius: 4px; }
.emc-description-text { white-space: pre-wrap; max-height: 7.5em; overflow: hidden; }
.emc-description-text.emc-all { max-height: none; }
.emc-description-more { display: none; }
";
	}

	/// <summary>The script of the invitation block (the functions its links and the message view call).</summary>
	public static string GetJavaScript()
	{
		// hideImipButtons and the show functions find elements by the id suffixes written below
		// (-buttons, -progress, -attendees-more, -description, -description-more).
		// emcFindInvitationByUid compares with data-uid, which is written lowercased, so callers
		// must pass a lowercase uid. resize and imipContextMenu are called only when the host page
		// defines them. setDescriptionElementsVisibility shows "Show more" only when the capped
		// text overflows by more than one pixel.
		return @"
function emcFindInvitationByUid(uid) {
	var blocks = document.getElementsByClassName('emc-invitation');
	for (var i = 0; i < blocks.length; i++) {
		if (blocks[i].getAttribute('data-uid') === uid) { return blocks[i]; }
	}
	return null;
}
function hideImipButtons(id) {
	var buttons = document.getElementById(id + '-buttons');
	if (buttons) { buttons.style.display = 'none'; }
	var progress = document.getElementById(id + '-progress');
	if (progress) { progress.style.display = 'block'; }
}
function showAllAttendees(id) {
	var block = document.getElementById(id);
	if (!block) { return; }
	var rows = block.getElementsByClassName('emc-attendee-more');
	for (var i = 0; i < rows.length; i++) { rows[i].style.display = 'block'; }
	var link = document.getElementById(id + '-attendees-more');
	if (link) { link.style.display = 'none'; }
	if (typeof resize === 'function') { resize(true); }
}
function setDescriptionAllVisible(id) {
	var text = document.getElementById(id + '-description');
	if (text) { text.className += ' emc-all'; }
	var link = document.getElementById(id + '-description-more');
	if (link) { link.style.display = 'none'; }
	if (typeof resize === 'function') { resize(true); }
}
function setDescriptionElementsVisibility() {
	var texts = document.getElementsByClassName('emc-description-text');
	for (var i = 0; i < texts.length; i++) {
		var link = document.getElementById(texts[i].id + '-more');
		if (link) { link.style.display = texts[i].scrollHeight > texts[i].clientHeight + 1 ? 'inline' : 'none'; }
	}
}
function addContextMenuToImip(uid) {
	var block = emcFindInvitationByUid(uid);
	if (!block) { return; }
	var arrows = block.getElementsByClassName('emc-dropdown');
	for (var i = 0; i < arrows.length; i++) {
		arrows[i].onclick = function (e) {
			var rect = this.getBoundingClientRect();
			if (typeof imipContextMenu === 'function') {
				imipContextMenu(this.getAttribute('data-href'), rect.left, rect.top, rect.width, rect.height);
			}
			if (e) { e.preventDefault(); }
			return false;
		};
	}
}
function moveButtons(uid) {
	var block = emcFindInvitationByUid(uid);
	if (!block) { return; }
	var buttons = block.getElementsByClassName('emc-buttons');
	var header = block.getElementsByClassName('emc-header');
	if (buttons.length > 0 && header.length > 0 && header[0].nextSibling !== buttons[0]) {
		header[0].parentNode.insertBefore(buttons[0], header[0].nextSibling);
	}
}
";
	}

	/// <summary>Writes the invitation block of <see cref="ImipUserInterfaceConfiguration.Result"/>.</summary>
	public static void WriteHTMLUserInterface(ImipUserInterfaceConfiguration configuration)
	{
		// Without a writer or a parsed scheduling message, nothing is written at all.
		if (configuration?.Html == null || configuration.Result == null)
			return;

		var html = configuration.Html;
		ItipMessage message = configuration.Result;
		string id = GetImipMessageId(message);
		// A missing message id becomes empty, so ActionLink still writes the third segment.
		string emailId = configuration.EmailMessageId ?? string.Empty;
		// Only the first item of the message is shown; any further items get no part of the block.
		ItipMessageItem item = message.Items.FirstOrDefault();
		IScheduleObject scheduleObject = item?.ScheduleObject;

		// The uid is lowercased so that emcFindInvitationByUid, which compares exactly, matches
		// it.
		html.Write("<div class=\"emc-invitation\" id=\"" + Attr(id) + "\" data-uid=\"" + Attr((message.Uid ?? string.Empty).ToLowerInvariant()) + "\">");
		html.Write("<div class=\"emc-container\">");

		// Header: what the message is and what it is about.
		html.Write("<section class=\"emc-header\">");
		// All text taken from the message goes through Encode, so markup in a summary or title
		// shows as text.
		html.Write("<div class=\"emc-title\">" + Encode(TitleOf(message.Type, scheduleObject)) + "</div>");
		html.Write("<div class=\"emc-summary\">" + Encode(string.IsNullOrEmpty(scheduleObject?.Summary) ? "(No subject)" : scheduleObject.Summary) + "</div>");
		string state = StateOf(message, item);
		if (state != null)
			html.Write("<div class=\"emc-state\">" + Encode(state) + "</div>");
		html.Write("</section>");

		// An unsupported message, or one without a schedule object, shows the header only, where
		// StateOf explains why.
		if (message.Type != ItipType.Unsupported && scheduleObject != null)
		{
			// Read-only views get no buttons, but the hidden progress line is still written.
			if (!configuration.ReadOnly)
				WriteButtons(html, message, id, emailId);
			// This line is hidden by the style sheet until hideImipButtons shows it with this id.
			html.Write("<section class=\"emc-progress\" id=\"" + Attr(id) + "-progress\">Processing…</section>");
			WriteDetails(html, scheduleObject, id, emailId);
			WriteCalendar(html, configuration, message, item, scheduleObject);
			WriteDescription(html, scheduleObject, id, emailId);
		}

		html.Write("</div></div>");
	}

	/// <summary>
	/// Carries out the action of a link of the invitation block: answers an invitation (sending the
	/// answer to the organizer unless <c>noreply</c> was chosen, with the comment when one was
	/// given), adds a published item to the calendar, records an attendee's answer, removes a
	/// cancelled item, accepts or declines a proposed new time, sends the latest version to an
	/// attendee who asked for it, or processes a declined proposal or a cancellation received.
	/// </summary>
	/// <exception cref="ItipException">The scheduling message cannot be processed.</exception>
	/// <exception cref="FormatException">The link names no known action.</exception>
	public static void ProcessUserInterfaceAction(Uri address, ItipMessage message, IMail mail, MailAccount mailAccount)
	{
		if (address == null)
			throw new ArgumentNullException(nameof(address));
		if (message == null)
			throw new ArgumentNullException(nameof(message));

		// The action is lowercased before matching, so "addToCalendar" and "addtocalendar" select
		// the same case.
		string action = Segment(address, 0).ToLowerInvariant();
		bool sendReply = true;
		string comment = null;
		// Segment 0 is the action, 1 the invitation id and 2 the message id, so options start at
		// 3. When the same option is repeated, a later comment overrides an earlier one.
		for (int i = 3; i < address.Segments.Length; i++)
		{
			string extra = Segment(address, i);
			if (extra.Equals(NoReply, StringComparison.OrdinalIgnoreCase))
			{
				sendReply = false;
			}
			else if (extra.Equals(Comment, StringComparison.OrdinalIgnoreCase) && i + 1 < address.Segments.Length)
			{
				// Segment has already unescaped the text once; it is unescaped again here.
				comment = Uri.UnescapeDataString(Segment(address, i + 1));
				// This skips the comment text so that it is not read as an option itself.
				i++;
			}
		}

		// The answers to an invitation follow the noreply option. The organizer's actions always
		// send, and processing-only actions never send.
		ItipActionType actionType;
		bool send;
		switch (action)
		{
			case "accept":
				actionType = ItipActionType.ResponseAccept;
				send = sendReply;
				break;
			case "tentative":
				actionType = ItipActionType.ResponseTentative;
				send = sendReply;
				break;
			case "decline":
				actionType = ItipActionType.ResponseDecline;
				send = sendReply;
				break;
			case "addtocalendar":
				actionType = ItipActionType.ClientPublishProcess;
				send = false;
				break;
			case "update":
				actionType = ItipActionType.ParticipationStatusUpdate;
				send = false;
				break;
			case "removefromcalendar":
				actionType = ItipActionType.ClientCancelProcess;
				send = false;
				break;
			case "acceptcounter":
				actionType = ItipActionType.CounterProposal;
				send = true;
				break;
			case "declinecounter":
				actionType = ItipActionType.ClientCancelDecline;
				send = true;
				break;
			case "sendupdate":
				actionType = ItipActionType.ServerCreate;
				send = true;
				break;
			case "declinecounterprocess":
				// A declined proposal or a cancellation received is only recorded.
				actionType = message.Type == ItipType.Cancel ? ItipActionType.ClientCancelProcess : ItipActionType.ClientCancelDecline;
				send = false;
				break;
			default:
				// Any other action ends up here, including the display links the block writes for
				// showing attendees, the description, the calendar or a new time.
				throw new FormatException("Unknown invitation action: " + action);
		}

		// The organizer's answers go to the attendee who wrote (the sender of the message).
		Uri calendarUser = null;
		// The pattern binds first, so this reads as (ClientCancelDecline or ServerCreate) and a
		// sender is known. In every other case the calendar user stays null.
		if (actionType is ItipActionType.ClientCancelDecline or ItipActionType.ServerCreate && mail?.Envelope?.From != null)
			calendarUser = new Uri("mailto:" + mail.Envelope.From.Address);
		var itipAction = new ItipAction(actionType, calendarUser);

		// The calendar is updated before deciding to send, so a noreply answer still changes the
		// local calendar.
		var response = ImipProcessor.Update(message, itipAction, mail, mailAccount);

		// Nothing is sent without a response or an account to send it from, even when the action
		// would send.
		if (!send || response == null || mailAccount == null)
			return;
		// A comment that is only whitespace is dropped.
		if (!string.IsNullOrWhiteSpace(comment))
			AddComment(response, comment);

		// An accepted proposal goes back to the attendees as an updated invitation.
		var sendAction = actionType == ItipActionType.CounterProposal ? new ItipAction(ItipActionType.ServerCreate) : itipAction;
		// This is true when either the stored copy or the received copy of any item was scheduled
		// before.
		bool previouslyScheduled = message.Items.Any(i => i.MatchingObject?.PreviouslyScheduled == true || i.ScheduleObject?.PreviouslyScheduled == true);
		ImipProcessor.SendResponse(response, sendAction, message.Context, mailAccount, previouslyScheduled);
	}

	/// <summary>
	/// Writes one link per possible answer for the message type; only answers to a request get the
	/// reply-options arrow.
	/// </summary>
	private static void WriteButtons(JsEncodingWriter html, ItipMessage message, string id, string emailId)
	{
		var buttons = new List<(string Action, string Text, bool WithReplyMenu)>();
		switch (message.Type)
		{
			case ItipType.Request:
				buttons.Add(("accept", "Accept", true));
				buttons.Add(("tentative", "Tentative", true));
				buttons.Add(("decline", "Decline", true));
				break;
			case ItipType.Publish:
			case ItipType.Add:
				buttons.Add(("addtocalendar", "Add to calendar", false));
				break;
			case ItipType.Reply:
				buttons.Add(("update", "Update the attendee's status", false));
				break;
			case ItipType.Cancel:
				buttons.Add(("removefromcalendar", "Remove from calendar", false));
				break;
			case ItipType.Counter:
				buttons.Add(("acceptcounter", "Accept the proposal", false));
				buttons.Add(("declinecounter", "Decline the proposal", false));
				break;
			case ItipType.Refresh:
				buttons.Add(("sendupdate", "Send the latest version", false));
				break;
		}
		// Types with no answer, such as Decline, get no buttons section; hideImipButtons then only
		// shows the progress line.
		if (buttons.Count == 0)
			return;

		html.Write("<section class=\"emc-buttons\" id=\"" + Attr(id) + "-buttons\">");
		foreach (var button in buttons)
		{
			string href = ActionLink(button.Action, id, emailId);
			if (button.WithReplyMenu)
			{
				html.Write("<a class=\"emc-button\" href=\"" + Attr(href) + "\">" + Encode(button.Text) + "</a>");
				// The arrow's own href goes nowhere. addContextMenuToImip reads data-href and
				// hands it, with the arrow's position, to imipContextMenu.
				html.Write("<a class=\"emc-dropdown\" href=\"#\" data-href=\"" + Attr(href) + "\" title=\"Reply options\">&#9662;</a>");
			}
			else
			{
				html.Write("<a class=\"emc-button emc-single\" href=\"" + Attr(href) + "\">" + Encode(button.Text) + "</a>");
			}
		}
		// Only event invitations offer a new time; task assignments do not.
		if (message.Type == ItipType.Request && message.Items.FirstOrDefault()?.ScheduleObject is IEvent)
			html.Write("<a class=\"emc-link\" href=\"" + Attr(ActionLink("proposenewtime", id, emailId)) + "\">Propose new time</a>");
		html.Write("</section>");
	}

	/// <summary>
	/// Writes the table of when, where, repeat, organizer and attendees.
	/// </summary>
	private static void WriteDetails(JsEncodingWriter html, IScheduleObject item, string id, string emailId)
	{
		html.Write("<section class=\"emc-details\"><table>");
		// Tasks label the time as Due; everything else uses When.
		WriteRow(html, item is TaskItem ? "Due" : "When", FormatWhen(item));
		if (!string.IsNullOrWhiteSpace(item.Location))
			WriteRow(html, "Where", item.Location);
		if (item.Recurrence != null)
			WriteRow(html, "Repeats", "Yes");
		string organizer = item.OrganizerDisplayName;
		string organizerAddress = AddressOf(item.OrganizerAddress);
		// The row shows the name alone, the address alone, or "name <address>" when both are
		// known; Encode escapes the angle brackets.
		if (!string.IsNullOrEmpty(organizer) || !string.IsNullOrEmpty(organizerAddress))
			WriteRow(html, "Organizer", string.IsNullOrEmpty(organizer) ? organizerAddress : organizer + (string.IsNullOrEmpty(organizerAddress) ? string.Empty : " <" + organizerAddress + ">"));

		// A null attendee list is treated as empty, so no Attendees row is written.
		var attendees = item.Attendees ?? new List<MailClient.Schedule.Attendee.Attendee>();
		if (attendees.Count > 0)
		{
			html.Write("<tr><td class=\"emc-label\">Attendees</td><td>");
			for (int i = 0; i < attendees.Count; i++)
			{
				var attendee = attendees[i];
				string name = string.IsNullOrEmpty(attendee.DisplayName) ? AddressOf(attendee.AttendeeAddress) : attendee.DisplayName;
				// The status is the enum name; SplitWords later turns "InProcess" into "in
				// process".
				string status = attendee.PartStatus?.PartStatus.ToString() ?? string.Empty;
				string statusClass = attendee.PartStatus?.PartStatus switch
				{
					MailClient.Schedule.Attendee.StandardAttendeePartStatus.Accepted => "emc-status-accepted",
					MailClient.Schedule.Attendee.StandardAttendeePartStatus.Declined => "emc-status-declined",
					MailClient.Schedule.Attendee.StandardAttendeePartStatus.Tentative => "emc-status-tentative",
					_ => string.Empty,
				};
				// From the sixth attendee on, rows get the hidden class. With 7 attendees, rows 6
				// and 7 are hidden and the link reads "Show all 7 attendees".
				string rowClass = i < VisibleAttendees ? "emc-attendee" : "emc-attendee emc-attendee-more";
				html.Write("<div class=\"" + rowClass + "\">" + Encode(name));
				// A missing or NeedsAction status shows no bracket after the name.
				if (attendee.PartStatus != null && attendee.PartStatus.PartStatus != MailClient.Schedule.Attendee.StandardAttendeePartStatus.NeedsAction)
					html.Write(" <span class=\"" + statusClass + "\">(" + Encode(SplitWords(status)) + ")</span>");
				html.Write("</div>");
			}
			if (attendees.Count > VisibleAttendees)
				html.Write("<a id=\"" + Attr(id) + "-attendees-more\" href=\"" + Attr(ActionLink("showAttendees", id, emailId)) + "\">Show all " + attendees.Count + " attendees</a>");
			html.Write("</td></tr>");
		}
		html.Write("</table></section>");
	}

	/// <summary>
	/// Writes the picture of the event's day, when available, and a link that opens the calendar at
	/// the start time.
	/// </summary>
	private static void WriteCalendar(JsEncodingWriter html, ImipUserInterfaceConfiguration configuration, ItipMessage message, ItipMessageItem item, IScheduleObject scheduleObject)
	{
		// Tasks get no calendar section.
		if (scheduleObject is not IEvent)
			return;

		StringBuilder image = null;
		// A picture is drawn only when the host supplied both the generator and the calendar
		// source.
		if (configuration.CalendarImageGenerator != null && configuration.FreeBusyCalendars != null)
		{
			try
			{
				var calendars = configuration.FreeBusyCalendars(message);
				if (calendars != null)
				{
					// The generator is told whether the event is already in the calendar. If it is
					// not, an EventItem is built from the received event when that is not one
					// already.
					bool exists = item?.MatchingObject is EventItem;
					EventItem eventItem = item?.MatchingObject as EventItem ?? scheduleObject as EventItem ?? new EventItem((IEvent)scheduleObject, true);
					image = configuration.CalendarImageGenerator(calendars, eventItem, exists);
				}
			}
			catch (Exception ex) when (ex is InvalidOperationException or ArgumentException or NullReferenceException)
			{
				// Without a picture the block shows the details only.
				image = null;
			}
		}

		Folder folder = item?.MatchingObject?.Folder;
		// With no matching stored item, the link reads itip:showCalendar/-/0/ followed by the
		// start ticks.
		string accountId = string.IsNullOrEmpty(folder?.AccountId) ? "-" : folder.AccountId;
		long folderId = folder?.Id ?? 0;
		string calendarLink = "itip:showCalendar/" + Uri.EscapeDataString(accountId) + "/" + folderId.ToString(CultureInfo.InvariantCulture) + "/" + scheduleObject.StartLocal.Ticks.ToString(CultureInfo.InvariantCulture);

		html.Write("<section class=\"emc-calendar\">");
		// The generator's text is placed directly into a base64 PNG data URI.
		if (image != null && image.Length > 0)
			html.Write("<a href=\"" + Attr(calendarLink) + "\"><img alt=\"\" src=\"data:image/png;base64," + image + "\"></a><br>");
		html.Write("<a href=\"" + Attr(calendarLink) + "\">Show in calendar</a>");
		html.Write("</section>");
	}

	/// <summary>
	/// Writes the trimmed description with a "Show more" link; blank descriptions are skipped.
	/// </summary>
	private static void WriteDescription(JsEncodingWriter html, IScheduleObject item, string id, string emailId)
	{
		if (string.IsNullOrWhiteSpace(item.Description))
			return;
		html.Write("<section class=\"emc-description\">");
		// The style sheet keeps line breaks and caps the text at 7.5em until
		// setDescriptionAllVisible removes the cap.
		html.Write("<div class=\"emc-description-text\" id=\"" + Attr(id) + "-description\">" + Encode(item.Description.Trim()) + "</div>");
		html.Write("<a class=\"emc-description-more\" id=\"" + Attr(id) + "-description-more\" href=\"" + Attr(ActionLink("showDescription", id, emailId)) + "\">Show more</a>");
		html.Write("</section>");
	}

	private static void WriteRow(JsEncodingWriter html, string label, string value)
	{
		html.Write("<tr><td class=\"emc-label\">" + Encode(label) + "</td><td>" + Encode(value) + "</td></tr>");
	}

	/// <summary>
	/// Picks the header title from the message type, with Task or Event chosen by the item's type.
	/// </summary>
	private static string TitleOf(ItipType type, IScheduleObject item)
	{
		string kind = item is TaskItem || item is MailClient.Schedule.Task.ITask ? "Task" : "Event";
		return type switch
		{
			ItipType.Request => kind == "Task" ? "Task assignment" : "Invitation",
			ItipType.Publish => "Published " + kind.ToLowerInvariant(),
			ItipType.Add => "Added occurrence",
			ItipType.Reply => "Reply",
			ItipType.Cancel => "Cancelled " + kind.ToLowerInvariant(),
			ItipType.Refresh => "Request for the latest version",
			ItipType.Counter => "Proposal of a new time",
			ItipType.Decline => "Proposal declined",
			_ => "Calendar message that cannot be processed",
		};
	}

	/// <summary>
	/// Returns the line under the summary, or null when there is nothing to say.
	/// </summary>
	private static string StateOf(ItipMessage message, ItipMessageItem item)
	{
		if (message.Type == ItipType.Unsupported)
			return "This calendar message is of a kind that cannot be processed.";
		if (item == null)
			return null;
		// The Processed flag marks an item that has already been acted on.
		bool processed = (item.Flags & ItipMessageItemFlags.Processed) != 0;
		// For Cancel, a missing stored item wins over the flag; an unprocessed cancel of a stored
		// item returns null. The when clause applies to both Publish and Add.
		return message.Type switch
		{
			ItipType.Reply => DescribeReply(item.ScheduleObject),
			ItipType.Cancel => item.MatchingObject == null ? "The item is not in your calendar." : processed ? "The item was removed from your calendar." : null,
			ItipType.Decline => "The organizer declined the proposed change.",
			ItipType.Request when processed => "You have already answered this invitation.",
			ItipType.Publish or ItipType.Add when item.MatchingObject != null => "The item is in your calendar.",
			_ => null,
		};
	}

	/// <summary>
	/// The reply's first attendee is taken to be the one who answered; with none, no line is shown.
	/// </summary>
	private static string DescribeReply(IScheduleObject item)
	{
		var attendee = item?.Attendees?.FirstOrDefault();
		if (attendee == null)
			return null;
		string name = string.IsNullOrEmpty(attendee.DisplayName) ? AddressOf(attendee.AttendeeAddress) : attendee.DisplayName;
		return attendee.PartStatus?.PartStatus switch
		{
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.Accepted => name + " has accepted.",
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.Declined => name + " has declined.",
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.Tentative => name + " has tentatively accepted.",
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.Delegated => name + " has delegated the invitation.",
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.Completed => name + " has completed the task.",
			MailClient.Schedule.Attendee.StandardAttendeePartStatus.InProcess => name + " is working on the task.",
			_ => name + " has replied.",
		};
	}

	/// <summary>
	/// Formats the time span in the current culture: long date with short time, or dates only for
	/// all-day items.
	/// </summary>
	private static string FormatWhen(IScheduleObject item)
	{
		DateTime start = item.StartLocal;
		DateTime end = item.EndLocal;
		if (item.IsAllDay())
		{
			// All-day end dates are exclusive. Start on day 1 with end on day 3 gives last day 2
			// and a range; end on day 2 gives a single date.
			DateTime lastDay = end > start ? end.AddDays(-1) : start;
			return lastDay.Date <= start.Date
				? start.ToString("D", CultureInfo.CurrentCulture)
				: start.ToString("D", CultureInfo.CurrentCulture) + " – " + lastDay.ToString("D", CultureInfo.CurrentCulture);
		}
		// A zero or negative span shows the start only.
		if (end <= start)
			return start.ToString("f", CultureInfo.CurrentCulture);
		// On the same day only the end time is added; across days the full end is written.
		return end.Date == start.Date
			? start.ToString("f", CultureInfo.CurrentCulture) + " – " + end.ToString("t", CultureInfo.CurrentCulture)
			: start.ToString("f", CultureInfo.CurrentCulture) + " – " + end.ToString("f", CultureInfo.CurrentCulture);
	}

	/// <summary>
	/// Turns an enum name such as "NeedsAction" into "needs action" by lowercasing the first letter
	/// and putting a space before every later capital.
	/// </summary>
	private static string SplitWords(string pascalCase)
	{
		var text = new StringBuilder(pascalCase.Length + 4);
		for (int i = 0; i < pascalCase.Length; i++)
		{
			char c = pascalCase[i];
			if (i > 0 && char.IsUpper(c))
				text.Append(' ').Append(char.ToLowerInvariant(c));
			else
				text.Append(i == 0 ? char.ToLowerInvariant(c) : c);
		}
		return text.ToString();
	}

	private static string AddressOf(Uri address)
	{
		if (address == null)
			return string.Empty;
		string text = address.OriginalString;
		// The "mailto:" prefix (7 characters) is stripped whatever its case; other schemes are
		// kept whole.
		return text.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? text.Substring(7) : text;
	}

	/// <summary>Adds the user's comment to every item of the answer (the COMMENT property of iCalendar).</summary>
	private static void AddComment(MailClient.VObject.Calendar response, string comment)
	{
		// Backslashes are escaped first so the added ones are not doubled. CRLF is replaced before
		// a lone LF, so each line break becomes one \n.
		string escaped = comment.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
		// The cast reaches the component list; every schedule component of the answer gets its own
		// COMMENT.
		foreach (var component in ((MailClient.VObject.Component)response).Components.FindAll<MailClient.VObject.CalendarComponents.ScheduleComponent>())
			component.Properties.Add(MailClient.VObject.Properties.Property.Create("COMMENT", null, escaped));
	}

	/// <summary>
	/// The ids are escaped but the action is not, so callers pass fixed action names.
	/// </summary>
	private static string ActionLink(string action, string id, string emailId)
		=> "itip:" + action + "/" + Uri.EscapeDataString(id) + "/" + Uri.EscapeDataString(emailId ?? string.Empty);

	/// <summary>The segment of the link's path at the position (0 is the action), without slashes and unescaped; empty when missing.</summary>
	private static string Segment(Uri address, int index)
	{
		if (address == null)
			return string.Empty;
		string[] segments = address.Segments;
		if (index >= segments.Length)
			return string.Empty;
		// Uri.Segments keeps the trailing slash of each segment; it is trimmed before unescaping.
		return Uri.UnescapeDataString(segments[index].TrimEnd('/'));
	}

	private static string Encode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);

	/// <summary>
	/// For attribute values; the replace makes sure single quotes end up encoded too.
	/// </summary>
	private static string Attr(string text) => WebUtility.HtmlEncode(text ?? string.Empty).Replace("'", "&#39;");

	/// <summary>
	/// Escapes backslashes and single quotes for text placed inside a single-quoted script string.
	/// </summary>
	private static string JsString(string text) => (text ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
}

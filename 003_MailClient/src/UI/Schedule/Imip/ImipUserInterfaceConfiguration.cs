using System.Text;
using MailClient.Schedule.Itip;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Schedule.Imip;

/// <summary>
/// What <see cref="ImipUserInterface.WriteHTMLUserInterface"/> writes and how: the scheduling
/// message, where the HTML goes, and the helpers for the calendar picture.
/// </summary>
public class ImipUserInterfaceConfiguration
{
	/// <summary>Where the HTML is written (into a JavaScript string literal).</summary>
	public JsEncodingWriter Html { get; set; }

	/// <summary>The scheduling message shown.</summary>
	public ItipMessage Result { get; set; }

	/// <summary>Whether the buttons are left out (an action on the message is running).</summary>
	public bool ReadOnly { get; set; }

	/// <summary>The id of the displayed message the invitation belongs to (part of every action link).</summary>
	public string EmailMessageId { get; set; }

	/// <summary>Whether the message is shown on a dark background.</summary>
	public bool IsDarkTheme { get; set; }

	/// <summary>
	/// Draws the day of an event in the user's calendars as a base64 PNG: the calendars, the
	/// event, and whether the event is already in them. Null for no picture.
	/// </summary>
	public Func<IViewProvider, EventItem, bool, StringBuilder?>? CalendarImageGenerator { get; set; }

	/// <summary>The calendars the picture of an invitation shows; null (or a null result) for no picture.</summary>
	public Func<ItipMessage, IViewProvider?>? FreeBusyCalendars { get; set; }
}

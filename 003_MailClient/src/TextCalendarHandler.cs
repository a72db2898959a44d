using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient;

/// <summary>Shows a calendar part (iCalendar text) as a page of its lines.</summary>
public class TextCalendarHandler : IDisplayHandler
{
	public IDisplayInformation GetDisplayInformation(IMimePart part, bool process)
		=> new PlainTextDisplayInformation(PlainTextDisplayInformation.ReadText(part), null);
}

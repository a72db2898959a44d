namespace MailClient.Storage.Application.Event;

public class EventItem
{
}

namespace MailClient.Schedule.Event;

public class EventSizeAndLocation
{
}

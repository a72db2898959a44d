namespace MailClient.Schedule.Event;

public class EventComposer
{
}

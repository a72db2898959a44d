namespace MailClient.Schedule.Event;

public interface IEvent
{
}

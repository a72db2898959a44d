/*
 * Declares Event, a class with no members, state or behaviour.
 */
namespace MailClient.Schedule.Event;

public class Event
{
}

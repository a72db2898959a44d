namespace MailClient.Storage.Application.Event;

public static class EventSort
{
}

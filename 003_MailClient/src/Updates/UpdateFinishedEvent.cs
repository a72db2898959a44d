namespace MailClient.Updates;

public static class UpdateFinishedEvent
{
}

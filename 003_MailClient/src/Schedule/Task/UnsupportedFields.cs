namespace MailClient.Schedule.Task;

public class UnsupportedFields
{
}

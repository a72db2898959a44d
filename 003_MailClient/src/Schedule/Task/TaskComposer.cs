namespace MailClient.Schedule.Task;

public class TaskComposer
{
}

namespace MailClient.Storage.Application.Task;

public class TaskItem
{
}

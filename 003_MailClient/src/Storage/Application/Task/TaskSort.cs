namespace MailClient.Storage.Application.Task;

public static class TaskSort
{
}

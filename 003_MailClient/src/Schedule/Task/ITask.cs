namespace MailClient.Schedule.Task;

public interface ITask
{
}

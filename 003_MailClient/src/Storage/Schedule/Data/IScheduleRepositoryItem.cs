namespace MailClient.Storage.Schedule.Data;

public interface IScheduleRepositoryItem
{
}

namespace MailClient.Avatar;

public interface IDateTimeService
{
}

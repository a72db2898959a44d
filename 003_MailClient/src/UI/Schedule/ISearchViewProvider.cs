namespace MailClient.UI.Schedule;

public interface ISearchViewProvider
{
}

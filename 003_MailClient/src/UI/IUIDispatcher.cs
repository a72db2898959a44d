namespace MailClient.UI;

public interface IUIDispatcher
{
}

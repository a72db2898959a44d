namespace MailClient.UI;

public interface ILongOperationService
{
}

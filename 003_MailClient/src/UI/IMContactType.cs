namespace MailClient.UI;

public interface IMContactType
{
}

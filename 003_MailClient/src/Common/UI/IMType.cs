namespace MailClient.Common.UI;

public interface IMType
{
}

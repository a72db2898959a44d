namespace MailClient.UI;

public interface IMalloc
{
}

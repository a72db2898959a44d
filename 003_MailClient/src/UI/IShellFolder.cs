namespace MailClient.UI;

public interface IShellFolder
{
}

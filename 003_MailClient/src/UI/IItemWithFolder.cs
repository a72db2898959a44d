namespace MailClient.UI;

public interface IItemWithFolder
{
}

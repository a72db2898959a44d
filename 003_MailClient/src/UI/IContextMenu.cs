namespace MailClient.UI;

public interface IContextMenu
{
}

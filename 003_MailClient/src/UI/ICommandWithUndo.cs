namespace MailClient.UI;

public interface ICommandWithUndo
{
}

namespace MailClient.UI;

public static class BaseMoveToTrashCommandFactory
{
}

namespace MailClient.Accounts;

public interface IInteractionController
{
}

namespace MailClient.Storage.Application;

public interface IViewProviderWithAccounts
{
}

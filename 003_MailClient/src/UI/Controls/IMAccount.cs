namespace MailClient.UI.Controls;

public interface IMAccount
{
}

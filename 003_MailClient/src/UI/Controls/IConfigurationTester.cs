namespace MailClient.UI.Controls;

public interface IConfigurationTester
{
}

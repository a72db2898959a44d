namespace MailClient;

public class BindingAccountConfiguration
{
}

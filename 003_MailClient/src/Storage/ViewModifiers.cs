namespace MailClient.Storage;

public class ViewModifiers
{
}

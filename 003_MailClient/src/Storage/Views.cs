namespace MailClient.Storage;

public class Views
{
}

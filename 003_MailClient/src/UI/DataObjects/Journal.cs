namespace MailClient.UI.DataObjects;

public class Journal
{
}

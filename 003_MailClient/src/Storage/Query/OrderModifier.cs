namespace MailClient.Storage.Query;

public class OrderModifier
{
}

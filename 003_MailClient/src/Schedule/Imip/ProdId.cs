namespace MailClient.Schedule.Imip;

public class ProdId
{
}

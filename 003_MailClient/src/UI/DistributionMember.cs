namespace MailClient.UI;

public class DistributionMember
{
}

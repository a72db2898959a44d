namespace MailClient.Common.UI;

public class NullabilityExtensions
{
}

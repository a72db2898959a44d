namespace MailClient.Common.UI;

public class AbortedException : Exception
{
}

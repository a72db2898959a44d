namespace MailClient.Common.UI;

public interface IMAccountCapabilities
{
}

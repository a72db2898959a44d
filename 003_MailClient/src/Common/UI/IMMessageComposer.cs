namespace MailClient.Common.UI;

public class IMMessageComposer
{
}

namespace MailClient.Common.UI;

public class ScaleUtils
{
}

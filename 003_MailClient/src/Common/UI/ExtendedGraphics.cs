namespace MailClient.Common.UI;

public class ExtendedGraphics
{
}

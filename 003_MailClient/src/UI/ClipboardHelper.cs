namespace MailClient.UI;

public static class ClipboardHelper
{
}

namespace MailClient.UI.Controls.Emoticons;

public class ControlEmoticonTabs
{
}

namespace MailClient.UI.Controls;

public class MailSettingsFixer
{
}

namespace MailClient.Common.UI;

public class ColorMixer
{
}

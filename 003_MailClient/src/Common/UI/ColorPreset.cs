namespace MailClient.Common.UI;

public class ColorPreset
{
}

namespace MailClient.Common.UI.Themes;

public class SerializableColorTheme
{
}

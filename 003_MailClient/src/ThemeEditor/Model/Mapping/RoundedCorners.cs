namespace MailClient.ThemeEditor.Model.Mapping;

public class RoundedCorners
{
}

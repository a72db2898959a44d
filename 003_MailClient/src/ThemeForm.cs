namespace MailClient;

public class ThemeForm
{
}

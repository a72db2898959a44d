namespace MailClient.UI.Rules;

public class MailRule
{
}

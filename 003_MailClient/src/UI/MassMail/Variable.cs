namespace MailClient.UI.MassMail;

public class Variable
{
}

namespace MailClient.UI.MassMail;

public class VariableCategory
{
}

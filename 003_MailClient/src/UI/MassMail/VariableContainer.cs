namespace MailClient.UI.MassMail;

public class VariableContainer
{
}

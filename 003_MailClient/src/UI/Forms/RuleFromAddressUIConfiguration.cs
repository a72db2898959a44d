namespace MailClient.UI.Forms;

public class RuleFromAddressUIConfiguration
{
}

namespace MailClient.UI.Forms;

public class wizardRuleFormAddressSelector : System.Windows.Forms.Form
{
}

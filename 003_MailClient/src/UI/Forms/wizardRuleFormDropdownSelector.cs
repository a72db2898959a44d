namespace MailClient.UI.Forms;

public class wizardRuleFormDropdownSelector : System.Windows.Forms.Form
{
}

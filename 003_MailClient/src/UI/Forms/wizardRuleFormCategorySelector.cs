namespace MailClient.UI.Forms;

public class wizardRuleFormCategorySelector : System.Windows.Forms.Form
{
}

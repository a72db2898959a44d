namespace MailClient.UI.Forms;

public class FormNewDistributionMember : System.Windows.Forms.Form
{
}

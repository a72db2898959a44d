namespace MailClient.UI.Forms;

public class FormEditToolStripItemsWithIconsOnly : System.Windows.Forms.Form
{
}

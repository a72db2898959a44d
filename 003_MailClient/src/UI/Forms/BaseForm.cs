/*
 * Windows Forms form that adds nothing to its base class.
 */
namespace MailClient.UI.Forms;

public class BaseForm : System.Windows.Forms.Form
{
}

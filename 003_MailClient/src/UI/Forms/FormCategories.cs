/*
 * An empty window class that adds nothing to Form.
 */
namespace MailClient.UI.Forms;

public class FormCategories : System.Windows.Forms.Form
{
}

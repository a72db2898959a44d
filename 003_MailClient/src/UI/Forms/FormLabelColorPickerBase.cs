namespace MailClient.UI.Forms;

public class FormLabelColorPickerBase : System.Windows.Forms.Form
{
}

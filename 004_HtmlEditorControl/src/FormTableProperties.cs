namespace HtmlEditorControl;

public class FormTableProperties : System.Windows.Forms.Form
{
}

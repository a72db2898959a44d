namespace HtmlEditorControl;

public class FormImageProperties : System.Windows.Forms.Form
{
}

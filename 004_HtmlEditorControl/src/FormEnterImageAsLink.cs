namespace HtmlEditorControl;

public class FormEnterImageAsLink : System.Windows.Forms.Form
{
}

namespace HtmlEditorControl;

public class FormFindAndReplace : System.Windows.Forms.Form
{
}

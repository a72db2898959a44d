namespace HtmlEditorControl;

public class FormEnterHref : System.Windows.Forms.Form
{
}

namespace HtmlEditorControl;

public class FormEditHtml : System.Windows.Forms.Form
{
}

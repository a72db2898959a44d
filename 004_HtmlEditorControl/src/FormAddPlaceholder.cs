namespace HtmlEditorControl;

public class FormAddPlaceholder : System.Windows.Forms.Form
{
}

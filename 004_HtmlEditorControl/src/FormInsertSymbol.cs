namespace HtmlEditorControl;

public class FormInsertSymbol : System.Windows.Forms.Form
{
}

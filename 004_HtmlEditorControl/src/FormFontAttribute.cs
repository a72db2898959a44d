namespace HtmlEditorControl;

public class FormFontAttribute : Attribute
{
}

namespace HtmlEditorControl;

public class HtmlFontProperty
{
}

namespace HtmlEditorControl;

public class HtmlFontSize
{
}

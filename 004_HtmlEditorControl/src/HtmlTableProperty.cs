namespace HtmlEditorControl;

public class HtmlTableProperty
{
}

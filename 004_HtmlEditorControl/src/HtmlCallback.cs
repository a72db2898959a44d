namespace HtmlEditorControl;

public class HtmlCallback
{
}

namespace HtmlEditorControl;

public class MessageDelegate
{
}

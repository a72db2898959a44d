namespace HtmlEditorControl;

public static class HtmlFontConversion
{
}

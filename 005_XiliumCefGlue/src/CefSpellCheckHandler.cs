namespace Xilium.CefGlue;

public class CefSpellCheckHandler
{
}

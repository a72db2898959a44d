namespace Xilium.CefGlue;

public class CefDictionaryValue
{
}

namespace Xilium.CefGlue;

public class CefCommandLine
{
}

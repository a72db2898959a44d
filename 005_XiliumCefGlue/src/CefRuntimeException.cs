namespace Xilium.CefGlue;

public class CefRuntimeException : Exception
{
}

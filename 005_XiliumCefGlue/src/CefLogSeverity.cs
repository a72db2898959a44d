namespace Xilium.CefGlue;

public class CefLogSeverity
{
}

namespace Xilium.CefGlue;

public class NFloat
{
}

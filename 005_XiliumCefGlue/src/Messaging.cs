namespace Xilium.CefGlue;

public static class Messaging
{
}

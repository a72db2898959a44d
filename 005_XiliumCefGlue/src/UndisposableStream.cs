namespace Xilium.CefGlue;

public class UndisposableStream
{
}

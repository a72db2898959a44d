namespace Xilium.CefGlue;

public interface ICefCallback
{
}

// Stand-in for macOS WebKit (the legacy WebView API) (the macOS host that these machines lack).
namespace WebKit;

public class WebFrameJavaScriptContextEventArgs : EventArgs
{
}

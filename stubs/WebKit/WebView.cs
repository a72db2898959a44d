namespace WebKit;

public class WebView
{
}

// Stand-in for macOS WebKit's WebPolicyDelegate: decides whether navigations go ahead; unless
// overridden, each is allowed.
using Foundation;

namespace WebKit;

public class WebPolicyDelegate : NSObject
{
	/// <summary>
	/// Tokens other than this stub's listener are dropped here; Xamarin.Mac sends any token the use
	/// message.
	/// </summary>
	public static void DecideUse(NSObject decisionToken) => (decisionToken as WebPolicyDecisionListener)?.Use();

	public static void DecideIgnore(NSObject decisionToken) => (decisionToken as WebPolicyDecisionListener)?.Ignore();

	[Export("webView:decidePolicyForNavigationAction:request:frame:decisionListener:")]
	public virtual void DecidePolicyForNavigation(WebView webView, NSDictionary actionInformation, NSUrlRequest request, WebFrame frame, NSObject decisionToken)
	{
		DecideUse(decisionToken);
	}

	[Export("webView:decidePolicyForNewWindowAction:request:newFrameName:decisionListener:")]
	public virtual void DecidePolicyForNewWindow(WebView webView, NSDictionary actionInformation, NSUrlRequest request, string newFrameName, NSObject decisionToken)
	{
		DecideUse(decisionToken);
	}
}

// Stand-in for macOS WebKit's WebNavigationPolicyEventArgs: a navigation to decide on, with the token that takes the decision.
using Foundation;

namespace WebKit;

public class WebNavigationPolicyEventArgs : EventArgs
{
	public WebNavigationPolicyEventArgs(NSDictionary actionInformation, NSUrlRequest request, WebFrame frame, NSObject decisionToken)
	{
		ActionInformation = actionInformation;
		Request = request;
		Frame = frame;
		DecisionToken = decisionToken;
	}

	public NSDictionary ActionInformation { get; }

	public NSUrlRequest Request { get; }

	public WebFrame Frame { get; }

	public NSObject DecisionToken { get; }
}

// Stand-in for macOS WebKit's WebNewWindowPolicyEventArgs: a request for a new window to decide on.
using Foundation;

namespace WebKit;

public class WebNewWindowPolicyEventArgs : EventArgs
{
	public WebNewWindowPolicyEventArgs(NSDictionary actionInformation, NSUrlRequest request, string newFrameName, NSObject decisionToken)
	{
		ActionInformation = actionInformation;
		Request = request;
		NewFrameName = newFrameName;
		DecisionToken = decisionToken;
	}

	public NSDictionary ActionInformation { get; }

	public NSUrlRequest Request { get; }

	public string NewFrameName { get; }

	public NSObject DecisionToken { get; }
}

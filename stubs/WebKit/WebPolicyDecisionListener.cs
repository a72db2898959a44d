// Stand-in for macOS WebKit's WebPolicyDecisionListener: the token a policy delegate gives its decision to.
using Foundation;

namespace WebKit;

public class WebPolicyDecisionListener : NSObject
{
	internal bool? Used { get; private set; }

	public void Use() => Used = true;

	public void Ignore() => Used = false;
}

// Stand-in for macOS LocalAuthentication's LAContext: checks the user's identity (Touch ID or the
// account password). The host has no such check for the application, so no policy can be
// evaluated and none passes.
using Foundation;

namespace LocalAuthentication;

public class LAContext : NSObject
{
	private const int BiometryNotAvailable = -6;

	public bool CanEvaluatePolicy(LAPolicy policy, out NSError error)
	{
		error = NotAvailable();
		return false;
	}

	/// <summary>
	/// Replies, on another thread, that the check failed.
	/// </summary>
	public void EvaluatePolicy(LAPolicy policy, string localizedReason, Action<bool, NSError> reply)
	{
		ThreadPool.QueueUserWorkItem(_ => reply(false, NotAvailable()));
	}

	private static NSError NotAvailable() =>
		new NSError(new NSString("com.apple.LocalAuthentication"), BiometryNotAvailable, new NSDictionary(NSError.LocalizedDescriptionKey, new NSString("Authentication is not available on this system.")));
}

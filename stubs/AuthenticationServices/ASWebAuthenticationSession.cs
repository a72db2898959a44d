// Stand-in for macOS AuthenticationServices' ASWebAuthenticationSession: signs the user in through
// the system's web authentication sheet. The host has no such sheet, so a session cannot start;
// started anyway, it ends with an error, as a session without a presentation context does.
using Foundation;

namespace AuthenticationServices;

public class ASWebAuthenticationSession : NSObject
{
	private readonly Action<NSUrl?, NSError?> completionHandler;
	private bool finished;

	public ASWebAuthenticationSession(NSUrl url, string callbackUrlScheme, Action<NSUrl?, NSError?> completionHandler)
	{
		Url = url;
		CallbackUrlScheme = callbackUrlScheme;
		this.completionHandler = completionHandler;
	}

	public NSUrl Url { get; }

	public string CallbackUrlScheme { get; }

	public IASWebAuthenticationPresentationContextProviding? PresentationContextProvider { get; set; }

	public bool PrefersEphemeralWebBrowserSession { get; set; }

	public bool CanStart => false;

	public bool Start()
	{
		Finish(ASWebAuthenticationSessionError.PresentationContextInvalid);
		return false;
	}

	/// <summary>
	/// Ends the session as cancelled, unless it has ended already.
	/// </summary>
	public void Cancel() => Finish(ASWebAuthenticationSessionError.CanceledLogin);

	private void Finish(ASWebAuthenticationSessionError code)
	{
		if (finished)
		{
			return;
		}
		finished = true;
		var error = new NSError(new NSString("com.apple.AuthenticationServices.WebAuthenticationSession"), (nint)(long)code);
		ThreadPool.QueueUserWorkItem(_ => completionHandler(null, error));
	}
}

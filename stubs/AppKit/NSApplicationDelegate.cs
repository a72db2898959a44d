// Stand-in for macOS AppKit's NSApplicationDelegate: the application's delegate; its methods are
// callbacks that do nothing unless overridden.
using Foundation;

namespace AppKit;

public class NSApplicationDelegate : NSObject, INSApplicationDelegate
{
	/// <summary>
	/// Called to continue a user activity (e.g. a search result); false: not handled.
	/// </summary>
	[Export("application:continueUserActivity:restorationHandler:")]
	public virtual bool ContinueUserActivity(NSApplication application, NSUserActivity userActivity, ContinueUserActivityRestorationHandler restorationHandler) => false;
}

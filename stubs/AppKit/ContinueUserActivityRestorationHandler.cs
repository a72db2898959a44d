// Stand-in for macOS AppKit's ContinueUserActivityRestorationHandler: hands back the objects that restore a continued user activity.
using Foundation;

namespace AppKit;

public delegate void ContinueUserActivityRestorationHandler(NSObject[] restorableObjects);

// Stand-in for macOS Foundation's NSBackgroundActivityCompletionHandler: reports the end of a run of background work.
namespace Foundation;

public delegate void NSBackgroundActivityCompletionHandler(NSBackgroundActivityResult result);

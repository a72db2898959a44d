// Stand-in for macOS Foundation's NSOperationQueue: the queue a notification observer may run on (null: the posting thread).
namespace Foundation;

public class NSOperationQueue : NSObject
{
}

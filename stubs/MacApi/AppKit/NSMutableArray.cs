// Stand-in for the MacApi bridge's NSMutableArray: an NSArray that items can be added to.
using Foundation;

namespace MacApi.AppKit;

public class NSMutableArray : NSArray
{
	public void Add(NSObject item)
	{
		lock (items)
		{
			items.Add(item);
		}
	}
}

// Stand-in for macOS Foundation's NSNotificationCenter: delivers each posted notification, on the
// posting thread, to the observers registered for its name (null: every name) and sender (null: any).
namespace Foundation;

public class NSNotificationCenter : NSObject
{
	private readonly List<Observer> observers = new List<Observer>();

	public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

	/// <summary>
	/// Returns the token that removes the observer again.
	/// </summary>
	public NSObject AddObserver(NSString? name, Action<NSNotification> handler) => AddObserver(name, handler, null);

	public NSObject AddObserver(NSString? name, NSObject? fromObject, NSOperationQueue? queue, Action<NSNotification> handler) => AddObserver(name, handler, fromObject);

	public NSObject AddObserver(NSString? name, Action<NSNotification> handler, NSObject? fromObject)
	{
		var observer = new Observer(name?.ToString(), fromObject, handler);
		lock (observers)
		{
			observers.Add(observer);
		}
		return observer;
	}

	public void RemoveObserver(NSObject observer)
	{
		lock (observers)
		{
			observers.Remove(observer as Observer);
		}
	}

	public void RemoveObservers(IEnumerable<NSObject> keys)
	{
		foreach (var key in keys.ToList())
		{
			RemoveObserver(key);
		}
	}

	internal void Post(NSNotification notification)
	{
		List<Observer> matching;
		lock (observers)
		{
			matching = observers.Where(o => (o.Name == null || o.Name == notification.Name) && (o.FromObject == null || o.FromObject.Equals(notification.Object))).ToList();
		}
		foreach (var observer in matching)
		{
			observer.Handler(notification);
		}
	}

	private sealed class Observer : NSObject
	{
		public Observer(string? name, NSObject? fromObject, Action<NSNotification> handler)
		{
			Name = name;
			FromObject = fromObject;
			Handler = handler;
		}

		public string? Name { get; }

		public NSObject? FromObject { get; }

		public Action<NSNotification> Handler { get; }
	}
}

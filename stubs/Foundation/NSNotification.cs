// Stand-in for macOS Foundation's NSNotification: a posted notification (name, sender object, user info).
namespace Foundation;

public class NSNotification : NSObject
{
	public NSNotification(string name, NSObject? obj, NSDictionary? userInfo)
	{
		Name = name;
		Object = obj;
		UserInfo = userInfo;
	}

	public string Name { get; }

	public NSObject? Object { get; }

	public NSDictionary? UserInfo { get; }

	/// <summary>
	/// The user info value of the key as a string, or null when it is missing.
	/// </summary>
	public string? GetString(string key) => UserInfo?[key]?.ToString();

	/// <summary>
	/// The user info value of the key as a list of strings (an array, or a single value), or
	/// null when it is missing.
	/// </summary>
	public string[]? GetStrings(string key)
	{
		switch (UserInfo?[key])
		{
			case NSArray array:
				return array.Snapshot().Where(i => i != null).Select(i => i!.ToString()).ToArray();
			case NSObject value:
				return new[] { value.ToString() };
			default:
				return null;
		}
	}
}

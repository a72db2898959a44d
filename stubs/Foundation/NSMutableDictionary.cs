// Stand-in for macOS Foundation's NSMutableDictionary: an NSDictionary that can be changed and written to a property list file.
namespace Foundation;

public class NSMutableDictionary : NSDictionary
{
	public NSMutableDictionary()
	{
	}

	public new NSObject? this[NSObject key]
	{
		get => ObjectForKey(key);
		set => SetObject(key, value);
	}

	public new NSObject? this[NSString key]
	{
		get => ObjectForKey(key);
		set => SetObject(key, value);
	}

	public new NSObject? this[string key]
	{
		get => ObjectForKey(new NSString(key));
		set => SetObject(new NSString(key), value);
	}

	public override void SetValueForKey(NSObject? value, NSString key) => SetObject(key, value);

	/// <summary>
	/// Writes the dictionary as an XML property list; atomically means through a temporary file
	/// that then replaces the target.
	/// </summary>
	public bool WriteToFile(string path, bool useAuxiliaryFile)
	{
		try
		{
			PropertyList.WriteFile(this, path, useAuxiliaryFile);
			return true;
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			return false;
		}
	}
}

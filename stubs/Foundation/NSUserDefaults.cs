// Stand-in for macOS Foundation's NSUserDefaults: the user's settings, kept as a property list file
// under the home folder ($HOME/Library/Preferences/<domain>.plist) so they last between runs. The
// file is read on first use and written by Synchronize and when the process exits.
namespace Foundation;

public class NSUserDefaults : NSObject
{
	private static NSUserDefaults? standard;
	private readonly NSMutableDictionary values = new NSMutableDictionary();
	private readonly string path;
	private bool changed;

	public NSUserDefaults(string name, NSUserDefaultsType type)
	{
		path = Path.Combine(NSFileManager.HomeDirectory, "Library", "Preferences", name + ".plist");
		if (PropertyList.ReadFile(path) is NSDictionary stored)
		{
			values.CopyFrom(stored);
		}
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			if (changed)
			{
				Synchronize();
			}
		};
	}

	/// <summary>
	/// The defaults of the application's bundle identifier.
	/// </summary>
	public static NSUserDefaults StandardUserDefaults => standard ??= new NSUserDefaults(NSBundle.MainBundle.BundleIdentifier ?? "defaults", NSUserDefaultsType.SuiteName);

	public NSObject? this[string key]
	{
		get => values[key];
		set => SetValueForKey(value, new NSString(key));
	}

	public override NSObject? ValueForKey(NSString key) => values[key];

	public override void SetValueForKey(NSObject? value, NSString key)
	{
		values[key] = value;
		changed = true;
	}

	public void SetBool(bool value, string defaultName) => this[defaultName] = new NSNumber(value);

	/// <summary>
	/// False when the key is missing; a string counts when it reads YES, true or a non-zero number.
	/// </summary>
	public bool BoolForKey(string defaultName)
	{
		switch (values[defaultName])
		{
			case NSNumber number:
				return number.BoolValue;
			case NSString text:
				var s = text.ToString().Trim();
				return s.Equals("YES", StringComparison.OrdinalIgnoreCase) || s.Equals("true", StringComparison.OrdinalIgnoreCase) || (long.TryParse(s, out var n) && n != 0);
			default:
				return false;
		}
	}

	public void RemoveObject(string defaultName) => this[defaultName] = null;

	public NSDictionary? DictionaryForKey(string defaultName) => values[defaultName] as NSDictionary;

	public NSDictionary ToDictionary() => (NSDictionary)values.MutableCopy();

	/// <summary>
	/// Writes the values to the file; false when it cannot be written.
	/// </summary>
	public bool Synchronize()
	{
		lock (values)
		{
			if (!values.WriteToFile(path, true))
			{
				return false;
			}
			changed = false;
			return true;
		}
	}
}

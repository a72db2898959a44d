// Stand-in for macOS Foundation's NSBundle: the application's bundle. A bundle folder (X.app with
// Contents/Info.plist) is read when the program runs from one; otherwise the folder of the entry
// assembly is the bundle and its Info.plist keys come from the assembly.
using System.Reflection;

namespace Foundation;

public class NSBundle : NSObject
{
	private static NSBundle? mainBundle;
	private readonly Lazy<NSDictionary> infoDictionary;

	private NSBundle(string bundlePath, string executablePath)
	{
		BundlePath = bundlePath;
		ExecutablePath = executablePath;
		infoDictionary = new Lazy<NSDictionary>(LoadInfoDictionary);
	}

	public static NSBundle MainBundle => mainBundle ??= CreateMainBundle();

	public string BundlePath { get; }

	public string ExecutablePath { get; }

	public string ResourcePath => IsAppBundle ? Path.Combine(BundlePath, "Contents", "Resources") : BundlePath;

	public NSDictionary InfoDictionary => infoDictionary.Value;

	public string? BundleIdentifier => InfoDictionary["CFBundleIdentifier"]?.ToString();

	public NSObject? ObjectForInfoDictionary(string key) => InfoDictionary[key];

	/// <summary>
	/// The URL of the resource file, or null when the bundle has no such file.
	/// </summary>
	public NSUrl? GetUrlForResource(string name, string fileExtension)
	{
		var path = Path.Combine(ResourcePath, string.IsNullOrEmpty(fileExtension) ? name : name + "." + fileExtension);
		return File.Exists(path) ? new NSUrl(path, false) : null;
	}

	private bool IsAppBundle => File.Exists(Path.Combine(BundlePath, "Contents", "Info.plist"));

	private static NSBundle CreateMainBundle()
	{
		var executable = Assembly.GetEntryAssembly()?.Location;
		if (string.IsNullOrEmpty(executable))
		{
			executable = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
		}
		var folder = Path.GetDirectoryName(Path.GetFullPath(executable))!;
		// X.app/Contents/MacOS/executable
		var contents = Path.GetDirectoryName(folder);
		if (Path.GetFileName(folder) == "MacOS" && contents != null && Path.GetFileName(contents) == "Contents")
		{
			var app = Path.GetDirectoryName(contents);
			if (app != null && app.EndsWith(".app", StringComparison.OrdinalIgnoreCase))
			{
				return new NSBundle(app, executable);
			}
		}
		return new NSBundle(folder, executable);
	}

	private NSDictionary LoadInfoDictionary()
	{
		if (PropertyList.ReadFile(Path.Combine(BundlePath, "Contents", "Info.plist")) is NSDictionary info)
		{
			return info;
		}
		var name = Path.GetFileNameWithoutExtension(ExecutablePath);
		var identifier = new string(name.ToLowerInvariant().Where(c => char.IsLetterOrDigit(c) || c == '.' || c == '-').ToArray());
		var result = new NSMutableDictionary();
		result["CFBundleName"] = new NSString(name);
		result["CFBundleExecutable"] = new NSString(Path.GetFileName(ExecutablePath));
		result["CFBundleIdentifier"] = new NSString("local." + (identifier.Length > 0 ? identifier : "application"));
		return result;
	}
}

// Stand-in for macOS WebKit's WebScriptObject: a JavaScript object of a page. There is no script
// engine: it keeps the scripts it is given and the values set on it (key-value coding), and a
// script evaluates to nothing (undefined).
using Foundation;

namespace WebKit;

public class WebScriptObject : NSObject
{
	private readonly List<string> scripts = new List<string>();

	/// <summary>
	/// The scripts evaluated on the object, oldest first.
	/// </summary>
	public IReadOnlyList<string> EvaluatedScripts
	{
		get
		{
			lock (scripts)
			{
				return scripts.ToArray();
			}
		}
	}

	public NSObject? EvaluateWebScript(string script)
	{
		lock (scripts)
		{
			scripts.Add(script);
		}
		return null;
	}

	/// <summary>
	/// Calls the function kept under the name; a script function cannot run, so the result is
	/// undefined.
	/// </summary>
	public NSObject? CallWebScriptMethod(string name, NSObject[] arguments)
	{
		lock (scripts)
		{
			scripts.Add(name + "(" + string.Join(", ", arguments.Select(a => a?.ToString() ?? "null")) + ")");
		}
		return null;
	}

	/// <summary>
	/// The element at the index of an array-like object: the value kept under the index as key.
	/// </summary>
	public NSObject? WebScriptValueAtIndex(int index) => ValueForKey(new NSString(index.ToString(System.Globalization.CultureInfo.InvariantCulture)));
}

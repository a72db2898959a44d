namespace Xilium.CefGlue;

/// <summary>
/// Supplies localized strings for the browser's own user interface (its edit menu commands).
/// </summary>
public abstract class CefResourceBundleHandler
{
	/// <summary>
	/// Return true with the text to replace the built-in string; the default supplies none.
	/// </summary>
	protected virtual bool GetLocalizedString(int stringId, out string value)
	{
		value = null;
		return false;
	}

	internal string HandleGetLocalizedString(int stringId) => GetLocalizedString(stringId, out var value) ? value : null;
}

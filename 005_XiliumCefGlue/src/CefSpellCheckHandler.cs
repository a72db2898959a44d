namespace Xilium.CefGlue;

/// <summary>
/// Decides for each word of a browser's text whether it is misspelled, while continuous spell
/// checking is on. Called off the UI thread.
/// </summary>
public abstract class CefSpellCheckHandler
{
	protected abstract bool IsMisspelled(CefBrowser browser, string word);

	internal bool isMisspelled(CefBrowser browser, string word) => IsMisspelled(browser, word);
}

using MailClient.HtmlOperations;

namespace MailClient.UI;

/// <summary>
/// Scripts run in the pages of the browser views.
/// </summary>
public static class WebBrowserJsUtils
{
	/// <summary>
	/// The script that adds a style element with the CSS to the page; with an id it replaces the
	/// style element of that id (and names it with it).
	/// </summary>
	public static string GenerateInsertNewStyleJS(string css, string? id = null)
	{
		string encodedCss = JsUtils.JavaScriptStringEncodeNoXmlEmbed(css ?? string.Empty, false);
		if (string.IsNullOrEmpty(id))
			return "(function(){var s=document.createElement('style');s.innerHTML='" + encodedCss + "';(document.head||document.documentElement).appendChild(s);})();";
		string encodedId = JsUtils.JavaScriptStringEncodeNoXmlEmbed(id, false);
		return "(function(){var s=document.getElementById('" + encodedId + "');if(!s){s=document.createElement('style');s.id='" + encodedId + "';s.title='" + encodedId
			+ "';(document.head||document.documentElement).appendChild(s);}s.innerHTML='" + encodedCss + "';})();";
	}
}
